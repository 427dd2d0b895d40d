namespace Norremex.Languages
{
    /// <summary>
    /// 語系輔助: the program ships one language file, English.
    /// </summary>
    public class CulturesHelper
    {
    }
}
