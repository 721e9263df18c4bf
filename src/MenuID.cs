namespace Flie
{
    /// <summary>
    /// Menu ids read through Menu._MID; ResolutionMenu.ChangeResolution takes 5 as the in-game
    /// menu.
    /// </summary>
    public class MenuID
    {
        public const int Opt = 1;
        public const int Ins = 5;
    }
}
