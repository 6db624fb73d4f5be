namespace Shared.CEnum
{
    // Shared.CEnum.SchemaMode; the CEnum that files read bare is WBizLogics.CEnum.
    public enum SchemaMode { AttributeValues = 1, FILE_OBJECT_STATE = 2 }
}
