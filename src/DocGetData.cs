/*
 * Declares an empty public class, DocGetData, in the Document namespace.
 */
namespace Document
{
    public class DocGetData
    {
    }
}
