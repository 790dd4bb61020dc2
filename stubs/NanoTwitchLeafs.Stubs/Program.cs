// Starts the stand-ins for Twitch's chat and the Nanoleaf panels on 127.0.0.1.
// Arguments: authToken effect[,effect...] [chatPort, 6667] [panelPort, 16021].
// Each line typed as "username message" goes to the chat as that viewer's message.
using NanoTwitchLeafs.Stubs;

if (args.Length < 2)
{
    Console.WriteLine("usage: NanoTwitchLeafs.Stubs authToken effect[,effect...] [chatPort] [panelPort]");
    return 1;
}
using var chat = new ChatServer(args.Length > 2 ? int.Parse(args[2]) : 6667);
using var panels = new PanelServer(args.Length > 3 ? int.Parse(args[3]) : 16021, args[0], args[1].Split(','));
Console.WriteLine($"Chat on 127.0.0.1:{chat.Port}, panels on 127.0.0.1:{panels.Port}. Type 'username message':");
for (var line = Console.ReadLine(); line != null; line = Console.ReadLine())
{
    var parts = line.Split(' ', 2);
    if (parts.Length == 2) chat.Say(parts[0], parts[1]);
}
return 0;
