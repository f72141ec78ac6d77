namespace Assets.scriptGame
{
    public static class converter
    {
        /// <summary>"e2" gives file 4 and rank 1; a bad letter or digit gives -1.</summary>
        public static void convert(string square, out int x, out int y)
        {
            x = "abcdefgh".IndexOf(square[0]);
            y = "12345678".IndexOf(square[1]);
        }
    }
}
