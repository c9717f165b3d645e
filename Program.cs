// The host's part: Unity would load the first scene and run it. Here the first scene's one object is made
// with GameMgr on it, and the stand-in player runs the frames, reading commands from standard input.
public static class Program
{
    public static void Main(string[] args)
    {
        new UnityEngine.GameObject("GameMgr").AddComponent<SydaTia.Game.GameMgr>();
        UnityEngine.Player.Run(System.Console.In, System.Console.Out);
    }
}
