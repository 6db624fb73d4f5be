namespace Document{
    partial class frmBulkDocumentHandling
    {
        
    }
}
