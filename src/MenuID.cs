namespace Flie
{
    /// <summary>
    /// Menu ids read through Menu._MID, as ResolutionMenu.ChangeResolution does to tell the
    /// in-game menu.
    /// </summary>
    public class MenuID
    {
        public const int Opt = 1;
        public const int Ins = 5;
    }
}
