namespace LanroVel
{
    /// <summary>
    /// Translation of the program's texts. The texts in the code are the Chinese ones and no other
    /// language's texts are held here, so each text is returned as written.
    /// </summary>
    public static class T
    {
        public static string CurrLang = "zh";

        public static string _(string text)
        {
            return text;
        }
    }
}
