/*
 * Lets the document properties form pick an area and a system for the document's project, and
 * switches the origin-name buttons on or off. The area and system search buttons find an order id,
 * from txtOrder.Tag when txtOrder has text or else from isORDER_ID when sOrder is set. They then
 * load the first returned row through Search.CommomSearch into a code box and a description box,
 * keeping the row's id in the code box's Tag. The clear buttons empty those boxes and the Tag. The
 * origin type combo's value decides whether the origin-name buttons are enabled, and Dispose
 * releases the designer's components container.
 */
using System;
using System.Windows.Forms;
using Shared;
using System.Data.SqlClient;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Linq;
using System.Data;
namespace Document
{
	/// <summary>
	/// Form for viewing and editing document properties.
	/// </summary>
	public partial class frmDocProperties : System.Windows.Forms.Form
	{
        #region
        private void EnableDisableOrginNameUpdate()
        {
            try
            {
                if (cmbOriginType.SelectedValue == null || Convert.ToInt32(cmbOriginType.SelectedValue) <= 0)
                {
                    if (oDsInput != null && oDsInput.Tables.Count > 0 && oDsInput.Tables[0].Rows.Count > 0 &&
                        oDsInput.Tables[0].Columns.Contains("DOC_ORIGIN_TYPE"))
                    {
                        if (oDsInput.Tables[0].Rows[0]["DOC_ORIGIN_TYPE"].ToString().Length > 0)
                        {
                            DataRow[] foundRows = oDsInput.Tables[0].Select("DOC_ORIGIN_TYPE = " + oDsInput.Tables[0].Rows[0]["DOC_ORIGIN_TYPE"].ToString());
                            if (foundRows.Length == oDsInput.Tables[0].Rows.Count)
                            {
                            }
                        }
                    }

                }

                // The origin-name buttons are usable only for a positive origin type, so a null,
                // zero or negative value disables both. For example, SelectedValue 3 enables them
                // and 0 disables them.
                if (cmbOriginType.SelectedValue != null)
                {
                    if (Convert.ToInt32(cmbOriginType.SelectedValue) <= 0)
                    {
                        btnSelectOriginName.Enabled = false;
                        btnClearOriginName.Enabled = false;
                    }
                    else
                    {
                        btnSelectOriginName.Enabled = true;
                        btnClearOriginName.Enabled = true;
                    }
                }
                else
                {
                    btnSelectOriginName.Enabled = false;
                    btnClearOriginName.Enabled = false;
                }
            }
            catch (Exception oEx)
            {
                // Any failure, such as a SelectedValue that Convert.ToInt32 cannot turn into a
                // number, is shown to the user and then logged. A failure while logging is
                // swallowed so the handler still returns normally.
                MessageBox.Show(oEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, "EnableOrginNameUpdate", this.Name, "Document");
                }
                catch { }
            }
        }

        private void btnAreaSearch_Click(object sender, EventArgs e)
        {
            int iORDER_ID = -1;

            try
            {

                // The order id comes from txtOrder.Tag when txtOrder shows text, and otherwise
                // from isORDER_ID when sOrder is true. For example, Tag "42" gives 42 and opens
                // SelectArea(42). An empty box with sOrder false leaves -1 and shows the prompt.
                if (txtOrder.Text != string.Empty && txtOrder.Tag.ToString() != string.Empty)
                {
                    iORDER_ID = Convert.ToInt32(txtOrder.Tag.ToString());
                }
                else if (this.sOrder == true)
                {
                    iORDER_ID = this.isORDER_ID;
                }

                // Only a positive id counts as a chosen project. Any exception above, such as a
                // non-numeric Tag, reaches the empty catch below, and the click then does nothing.
                if (iORDER_ID > 0)
                {
                    SelectArea(iORDER_ID);
                }
                else if(!(iORDER_ID > 0))
                {
                    string sMessage = string.Empty;
                    sMessage = "Please select a project";

                    MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
              
            }
            catch (Exception)
            {
            }
        }
        private void SelectArea(int iORDER_ID)
        {
             int iRetVal = -1;
            string sErrMsg = "";
            DataSet oDs = new DataSet();
            Search.CommomSearch s;
         
            string sAreaCode = string.Empty;
            string sAreaDescription = string.Empty;
            int iOrderArea = -1;
            try
            {

                // Get_ProjectArea fills oDs and returns 1 on success. Any other return value is
                // raised with the error text it supplied and shown by the outer catch.
                s = new Search.CommomSearch(ref oTools);
                iRetVal = s.Get_ProjectArea(iORDER_ID, ref oDs, ref sErrMsg, ref oTools);
                if (iRetVal != 1) throw (new Exception(sErrMsg));

                if (oDs != null && oDs.Tables.Count != 0 && oDs.Tables[0].Rows.Count != 0)
                {
                    // Only the first row is read. If ORD_AREA_ID does not parse, TryParse sets
                    // iOrderArea to 0 rather than keeping -1.
                    int.TryParse(oDs.Tables[0].Rows[0]["ORD_AREA_ID"].ToString(), out iOrderArea);
                    sAreaCode = oDs.Tables[0].Rows[0]["AREA_CODE"].ToString();
                    sAreaDescription = oDs.Tables[0].Rows[0]["AREA_DESCRIPTION"].ToString();
                }
                else
                {
                    // An empty result leaves the area boxes exactly as they were, with no message.
                    return;
                }



                if (oDs != null && oDs.Tables.Count > 0 || oDs.Tables[0].Rows.Count > 0)
                {

                    try
                    {
                        
                        // The Tag carries the area row id next to the displayed code, and
                        // btnAreaClear_Click resets it to null.
                        this.txtAreaCode.Tag = iOrderArea;
                        this.txtAreaCode.Text = sAreaCode;
                        this.txtAreaDesc.Text = sAreaDescription;
                    } 
                    catch { }
                }


            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void SelectSystem(int iORDER_ID)
        {
            int iRetVal = -1;
            string sErrMsg = "";
            DataSet oDs = new DataSet();
            Search.CommomSearch s;

            string sGroupCode = string.Empty;
            string sGroup = string.Empty;
            int iOrderStructure = -1;
            try
            {

                s = new Search.CommomSearch(ref oTools);
                // Get_OrderStructure works like Get_ProjectArea in SelectArea: a return value
                // other than 1 is raised with sErrMsg, and the outer catch shows it.
                iRetVal = s.Get_OrderStructure(ref iORDER_ID, ref oDs, ref sErrMsg, ref oTools);
                if (iRetVal != 1) throw (new Exception(sErrMsg));

                if (oDs != null && oDs.Tables.Count != 0 && oDs.Tables[0].Rows.Count != 0)
                {
                    // The first row supplies the system id from ORD_SYS_ID, and its code and group
                    // text for display. An id that does not parse becomes 0 through TryParse.
                    int.TryParse(oDs.Tables[0].Rows[0]["ORD_SYS_ID"].ToString(), out iOrderStructure);
                    sGroupCode = oDs.Tables[0].Rows[0]["SYSTEM_CODE"].ToString();
                    sGroup = oDs.Tables[0].Rows[0]["GROUP_DESC"].ToString();
                }
                else
                {
                    // No rows means the system boxes keep their current contents and nothing is
                    // reported.
                    return;
                }



                if (oDs != null && oDs.Tables.Count > 0 || oDs.Tables[0].Rows.Count > 0)
                {

                    try
                    {

                        // As with the area, the Tag holds the row id and the text boxes hold only
                        // what is displayed. btnSystemClear_Click resets all three.
                        this.txtSystemCode.Tag = iOrderStructure;
                        this.txtSystemCode.Text = sGroupCode;
                        this.txtSystemDesc.Text = sGroup;
                    }
                    catch { }
                }


            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        #endregion
        private void label5_Click(object sender, EventArgs e)
        {

        }

        private void guDocProperties_Enter(object sender, EventArgs e)
        {

        }

        private void dtpExternalAgncyRecptDate_ValueChanged(object sender, EventArgs e)
        {
            // Formats the picked value with oTools.sLocalDateTimeFormat under en-US, then parses
            // it back with Convert.ToDateTime under the current culture. Any part of the date or
            // time that the format leaves out is lost from Value.
            dtpExternalAgncyRecptDate.Value = Convert.ToDateTime(dtpExternalAgncyRecptDate.Value.ToString(oTools.sLocalDateTimeFormat, System.Globalization.CultureInfo.CreateSpecificCulture("en-US")));

        }

        private void btnAreaClear_Click(object sender, EventArgs e)
        {
            try
            {
                // Clearing the Tag as well as the text removes the stored area id along with what
                // is displayed.
                txtAreaCode.Tag = null;
                txtAreaCode.Text = null;
                txtAreaDesc.Text = string.Empty;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            
        }

        private void btnSystemSearch_Click(object sender, EventArgs e)
        {
            int iORDER_ID = -1;

            try
            {

                // Same order-id rule as btnAreaSearch_Click: the Tag of a non-empty txtOrder comes
                // first, and isORDER_ID is used only when sOrder is true.
                if (txtOrder.Text != string.Empty && txtOrder.Tag.ToString() != string.Empty)
                {
                    iORDER_ID = Convert.ToInt32(txtOrder.Tag.ToString());
                }
                else if (this.sOrder == true)
                {
                    iORDER_ID = this.isORDER_ID;
                }

                if (iORDER_ID > 0)
                {
                    // A positive id loads the system. Otherwise the user is asked to pick a
                    // project, and any exception is swallowed by the empty catch.
                    SelectSystem(iORDER_ID);
                }
                else if(!(iORDER_ID > 0))
                {
                    string sMessage = string.Empty;
                    sMessage = "Please select a project";

                    MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
              
            }
            catch (Exception)
            {
            }
        }

        private void btnSystemClear_Click(object sender, EventArgs e)
        {
            try
            {
                // Resets the stored system id in the Tag together with the code and description
                // text.
                txtSystemCode.Tag = null;
                txtSystemCode.Text = null;
                txtSystemDesc.Text = string.Empty;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            
        }

        private void lblOriginType_Click(object sender, EventArgs e)
        {

        }

        private void cmbOriginType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (cmbOriginType.SelectedValue != null)
                {
                    // Here only a negative value disables the buttons, so a SelectedValue of 0
                    // enables them. A null value disables both, and any conversion error is
                    // ignored by the empty catch.
                    if (Convert.ToInt32(cmbOriginType.SelectedValue) < 0)
                    {
                        btnSelectOriginName.Enabled = false;
                        btnClearOriginName.Enabled = false;
                    }
                    else
                    {
                        btnSelectOriginName.Enabled = true;
                        btnClearOriginName.Enabled = true;
                    }
                }
                else
                {
                    btnSelectOriginName.Enabled = false;
                    btnClearOriginName.Enabled = false;
                }
            }
            catch
            { }
        }

        protected override void Dispose(bool disposing)
		{
			// Only an explicit Dispose call, not finalization, releases the components container.
			// The base form is disposed in both cases.
			if(disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
	}
}
