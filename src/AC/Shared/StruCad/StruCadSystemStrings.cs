namespace AC.Shared.StruCad
{
    public static class StruCadSystemStrings
    {
        // Caption of the StruWalker file type, as file dialogs show it.
        public const string StruWalkerFileCaption = "StruWalker File";
    }
}
