// Shared.CEnum is a namespace, so that `using Shared;` brings no second CEnum beside WBizLogics.CEnum.
namespace Shared.CEnum
{
    /// <summary>How a template field is mapped (TEMPLATE_DTL.CHAR_MODE).</summary>
    public enum SchemaMode { AttributeValues = 1, FILE_OBJECT_STATE = 2 }
}
