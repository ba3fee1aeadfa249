/// <summary>
/// Boots from the given or found assets folder, applies each input line until input ends or a quit
/// is requested, then quits.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        Player.Boot(args.Length > 0 ? args[0] : Player.FindAssets());
        string line;
        while ((line = System.Console.In.ReadLine()) != null && !UnityEngine.Application.QuitRequested)
            Player.Apply(line, System.Console.Out);
        Player.Quit();
        return 0;
    }
}
