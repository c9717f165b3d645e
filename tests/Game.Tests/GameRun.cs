using System;
using System.Diagnostics;
using System.IO;

namespace SydaTia.Game.Tests
{
    /// Runs the game as its start command does, on the stand-in player, in a folder of its own (where the save is).
    public sealed class GameRun
    {
        public readonly string Folder = Directory.CreateTempSubdirectory("game").FullName;

        public string Play(params string[] commands)
        {
            var info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Game.dll"))
            {
                WorkingDirectory = Folder,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            using (var process = Process.Start(info))
            {
                var error = process.StandardError.ReadToEndAsync();
                process.StandardInput.Write(string.Join("\n", commands) + "\nquit\n");
                process.StandardInput.Close();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output + error.Result;
            }
        }
    }
}
