/*
 * Major file version; the document writes its name, such as V12, as the root's Version.
 */
namespace AC.Applications.StruWalker.Controls
{
    public enum StruWalkerMajorVersion
    {
        V12
    }
}
