namespace WBizLogics
{
    // The objects of other modules whose associated documents are added (each has its own restricted
    // file types). The numbers follow the association types that DOC_INFO_ASSO itself uses (0 to 13).
    public enum AssociationTypes
    {
        Correspondence = 14,
        Issue_Transmittal,
        DocumentInquiry,
        RequestForDocuments,
        ToDo,
        RFQSupplier,
        RFQ_Clients
    }
}
