namespace DocumentTools
{
    // The link data a bulk add was started with (the field of frmBulkDocumentHandling; nothing reads it yet).
    public struct LinkCreationData
    {
    }
}
