namespace StartComp.UserInterface
{
    using System;

    /// <summary>
    /// The parts of the main form that a view switch loads.
    /// </summary>
    [Flags]
    public enum UIPart
    {
        None = 0x0,
        CommandPane = 0x1,
        ListView = 0x2
    };
}
