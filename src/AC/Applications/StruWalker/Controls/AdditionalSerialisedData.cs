namespace AC.Applications.StruWalker.Controls
{
    // Data that a caller writes into a StruWalker file beside its models: none for a plain export.
    public class AdditionalSerialisedData
    {
    }
}
