// Starts the game: `dotnet run --project host -- SCRIPT`, or the script on standard input.
using System;
using System.IO;

TextReader tScript = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
GameHost tHost = new GameHost(Console.Out);
tHost.buildScene();
tHost.run(tScript);
return 0;
