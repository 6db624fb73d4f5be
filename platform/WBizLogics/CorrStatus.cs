namespace WBizLogics
{
    // DOC_CORRESPONDENCE.CORR_STATUS, numbered as DOC_STATUS is (1 = issued).
    public enum CorrStatus
    {
        Issued = 1
    }
}
