// The start: what Unity and the game's scene files do, on the engine stand-in.
public static class Program
{
    public static int Main(string[] args)
    {
        return 0;
    }
}
