namespace Norremex.Meditate.MA1
{
    /// <summary>
    /// Informations.Page values of the gimbal pages.
    /// </summary>
    public static class GimbalPage
    {
        public const byte Home = 0;
        public const byte Setup_4 = 4;
        public const byte Setup_5 = 5;
    }
}
