/*
 * Exercises the number generator, the document search and the custom property library against the
 * test database, each test logging in as ADMIN first. NewNumber draws one number from template 1
 * and checks that the generator reports that template and echoes the same number in its flag
 * DataSet. The number tests call it several times on one Tools so that consecutive results can be
 * compared. The search and property tests insert their own rows under GUID or random keys, so they
 * do not depend on each other's data.
 */
using System;
using System.Data;
using System.Threading;
using CustomProperties;
using Nucleus_GateWay;
using NumberGenerator;
using Shared;
using Xunit;

namespace Tests
{
    public class SmallLibsTests
    {
        /// <summary>
        /// Builds a Tools from TestDb and logs in as ADMIN, where 1 means success. Because the
        /// Tools goes by ref, the logged-in session stays on this instance for every library call
        /// that follows.
        /// </summary>
        private static Tools LoggedIn()
        {
            Tools oTools = TestDb.NewTools();
            string sErr = "";
            Assert.Equal(1, Shell.Login.LogIn(ref oTools, "ADMIN", ref sErr));
            return oTools;
        }

        private static string NewNumber(Tools oTools)
        {
            NumberGen oGen = new NumberGen(ref oTools);
            string sNumber = "", sErr = "";
            DataSet oDsFlag = null;
            int iTemplate = 0;
            // Generate is asked for object 1 of kind TEMPLATE. It returns 1 on success, puts the
            // number in sNumber, the template used in iTemplate, and fills oDsFlag, which
            // therefore starts null.
            Assert.Equal(1, oGen.Generate(1, "TEMPLATE", Type.Missing, ref sNumber, ref sErr, new DataSet(), ref oDsFlag, ref iTemplate, false));
            Assert.Equal(1, iTemplate);
            // The number is also written to row 0 of oDsFlag's second table, and it must be the
            // same string that was returned.
            Assert.Equal(sNumber, oDsFlag.Tables[1].Rows[0]["GENERATED_NO"]);
            return sNumber;
        }

        [Fact]
        public void NumberFromSeededTemplateAndTheNextDiffers()
        {
            Tools oTools = LoggedIn();
            string sFirst = NewNumber(oTools);
            string sSecond = NewNumber(oTools);
            // The seeded template yields DOC-, the current year, a dash and exactly five digits;
            // the next call must give a different number.
            Assert.Matches("^DOC-" + DateTime.Now.Year + "-[0-9]{5}$", sFirst);
            Assert.NotEqual(sFirst, sSecond);
        }

        [Fact]
        public void FreedNumberIsGivenOutAgain()
        {
            Tools oTools = LoggedIn();
            string sNumber = NewNumber(oTools), sErr = "";
            NumberGen oGen = new NumberGen(ref oTools);
            // Attaches the number to object 4711 as a Document before freeing it, so the freed
            // number belongs to a known object.
            Assert.Equal(1, oGen.Update_ObjectInfo(1, sNumber, 4711, NucleusEnumerators.Nucleus_Objects.Document));
            // Marks the number deleted with flag 1. The next Generate must then give this same
            // string out again instead of advancing the sequence.
            Assert.Equal(1, oGen.UpdateDeletedStatusOfGeneratedNumber(NumberGen.ObjectType.DocumentNo, sNumber, 1, ref sErr));
            Assert.Equal(sNumber, NewNumber(oTools));
        }

        [Fact]
        public void ModuleWithoutTemplateFailsWithMessage()
        {
            Tools oTools = LoggedIn();
            NumberGen oGen = new NumberGen(ref oTools);
            string sNumber = "", sErr = "";
            DataSet oDsFlag = null;
            int iTemplate = 0;
            // Module 99999 has no template. Generate returns -1, puts a message in sErr and leaves
            // sNumber empty.
            Assert.Equal(-1, oGen.Generate(99999, "MODULE", Type.Missing, ref sNumber, ref sErr, new DataSet(), ref oDsFlag, ref iTemplate, false));
            Assert.NotEqual(string.Empty, sErr);
            Assert.Equal(string.Empty, sNumber);
        }

        /// <summary>
        /// Takes the asynchronous search callback. It keeps the result set and sets the event, so
        /// the test thread can block until the callback has run on whatever thread raises it.
        /// </summary>
        private class SearchReceiver : IDocumentSearch
        {
            public DataSet oDsResults;
            public readonly ManualResetEvent oDone = new ManualResetEvent(false);
            public void ShowSearchResultsNuclues(DataSet oDs, string sMessage, NucleusEnumerators.Document.SearchType eType)
            {
                oDsResults = oDs;
                oDone.Set();
            }
        }

        [Fact]
        public void SearchByDocumentNumberFindsOnlyThatDocument()
        {
            Tools oTools = LoggedIn();
            string sNo = "SL-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The IDOC_ID is one million above the current maximum, so it does not collide with
            // seeded rows. A second document whose number only starts with sNo acts as the decoy
            // the search must leave out.
            TestDb.Execute("INSERT INTO DOC_INFO (IDOC_ID, DOC_NO, SHEET_NO, INT_REV_NO, GENO_KEY) VALUES ((SELECT COALESCE(MAX(IDOC_ID), 0) + 1000000 FROM DOC_INFO), @n, '1', 0, 1)", "n", sNo);
            TestDb.Execute("INSERT INTO DOC_INFO (IDOC_ID, DOC_NO, SHEET_NO, INT_REV_NO, GENO_KEY) VALUES ((SELECT COALESCE(MAX(IDOC_ID), 0) + 1000000 FROM DOC_INFO), @n, '1', 0, 1)", "n", sNo + "-X");

            cSearch oSearch = new cSearch(ref oTools);
            DataSet oDsInput = null, oDs = null;
            string sErr = "";
            // GetSchemaSearch returns the input DataSet whose INPUT_CRITERIA_DETAILS table takes
            // the criterion row built below.
            Assert.Equal(NucleusEnumerators.ReturnCode_Nucleus.Success, oSearch.GetSchemaSearch(ref oDsInput, NucleusEnumerators.Search.SearchableObject.DOCUMENT, ref sErr));
            DataRow oDr = oDsInput.Tables["INPUT_CRITERIA_DETAILS"].NewRow();
            oDr["FIELD_NAME"] = "DOC_NO";
            // With operator 0 the search must return the exact number but not the -X decoy, as the
            // two asserts at the end check.
            oDr["OPERATOR"] = 0;
            oDr["FIELD_VALUE"] = sNo;
            oDsInput.Tables["INPUT_CRITERIA_DETAILS"].Rows.Add(oDr);

            SearchReceiver oReceiver = new SearchReceiver();
            // The receiver is placed on oTools.oDocSearch before the search starts; the results
            // are read from it, not from oDs.
            oTools.oDocSearch = oReceiver;
            oSearch.ObjectSearchAsync(ref oDsInput, ref oDs, NucleusEnumerators.Search.SearchableObject.DOCUMENT, string.Empty, NucleusEnumerators.Search.SearchResultMode.PAGE_SEARCH, ref sErr);
            // Waits at most 30 seconds for the callback, so a search that never reports fails the
            // test instead of hanging it.
            Assert.True(oReceiver.oDone.WaitOne(TimeSpan.FromSeconds(30)));
            Assert.Single(oReceiver.oDsResults.Tables[0].Select("DOC_NO = '" + sNo + "'"));
            Assert.Empty(oReceiver.oDsResults.Tables[0].Select("DOC_NO = '" + sNo + "-X'"));
        }

        [Fact]
        public void CustomPropertyValueIsWrittenAndReadBack()
        {
            Tools oTools = LoggedIn();
            int iId = new Random().Next(100000, 900000);
            // One random id in 100000..899999 serves as characteristic, class, link id and the
            // CHAR_<id> field name. This ties one characteristic to object type 0 through the
            // three link tables that follow.
            TestDb.Execute("INSERT INTO CUSTOM_CHAR_MSTR (CHAR_ID, CHAR_NAME, FIELD_NAME, DATA_TYPE, IS_MANDATORY) VALUES (@i, 'Pressure class', @f, 1, 0)", "i", iId, "f", "CHAR_" + iId);
            TestDb.Execute("INSERT INTO CUSTOM_CLASS_CHAR_MSTR (CLASS_ID, CHAR_ID, IS_MANDATORY, IS_OBSOLETE) VALUES (@i, @i, 0, 0)", "i", iId);
            TestDb.Execute("INSERT INTO CUSTOM_OBJ_TYPE_CLASS_LINK (O_C_LINK_ID, OBJ_TYPE_ID, CLASS_ID, OBJ_TYPE) VALUES (@i, @i, @i, 0)", "i", iId);
            TestDb.Execute("INSERT INTO CUSTOM_OBJECT_TYPE_CHAR_LINK (CHAR_ID, OBJECT_TYPE, FIELD_NAME) VALUES (@i, 0, @f)", "i", iId, "f", "CHAR_" + iId);

            Custom oCustom = new Custom(ref oTools);
            DataSet oDs = null;
            string sErr = "";
            Assert.True(oCustom.GetCustomChar(iId, 0, ref oDs, ref sErr) == 1, sErr);
            Assert.Single(oDs.Tables[0].Rows);
            // The VALUE column comes back read-only, so it is unlocked before the value PN16 is
            // written into row 0.
            oDs.Tables[0].Columns["VALUE"].ReadOnly = false;
            oDs.Tables[0].Rows[0]["VALUE"] = "PN16";
            Assert.True(oCustom.SaveCustomCharValues(0, iId, 0, oDs.Tables[0], ref sErr) == 1, sErr);

            DataSet oDsRead = null;
            // Cleared before the read-back, after which the values are expected in oDsRead.
            oCustom.OpenShowDialogue = false;
            // Reads the values for object and class iId and type 0. The saved value and the
            // CHAR_<id> field name must both come back in row 0.
            Assert.True(oCustom.ShowCustomCharValues(iId, iId, 0, 0, ref oDsRead, 1, 1, false, ref sErr, false, false) == 1, sErr);
            Assert.Equal("PN16", oDsRead.Tables[0].Rows[0]["VALUE"].ToString());
            Assert.Equal("CHAR_" + iId, oDsRead.Tables[0].Rows[0]["FIELD_NAME"].ToString());
        }
    }
}
