// The start: `dotnet run --project example`. Starts the two server stand-ins, points the hot-fix
// layer's login address at them, starts the hot-fix layer and reads typed commands between frames.
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        Host.StartServers();
        Host.Start();
        Host.Frame();
        Console.WriteLine("commands: ui | click NAME [N] | toggle NAME on|off [N] | wait SECONDS | scene N | menu | loading on|off | drop MAINLV LV MAXLAYER LAYER M1 M2 | quit");
        string strLine;
        while (!Host.bQuit && (strLine = Console.ReadLine()) != null)
        {
            try
            {
                string strOut = Host.Command(strLine);
                if (!string.IsNullOrEmpty(strOut))
                    Console.WriteLine(strOut.TrimEnd());
            }
            catch (Exception e)
            {
                // As the engine does, an exception is logged and the game goes on.
                Console.WriteLine(e);
            }
        }
    }
}
