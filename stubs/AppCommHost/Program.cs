// Stand-in for the phone, which cannot be had here: starts AppComm on a text screen and takes the
// user's actions as commands, one a line, from a terminal or a pipe.
// Usage: AppCommHost [--data FOLDER]   (the device's storage; default: the local application data folder)
using System;
using AppCommHost;

var data = Array.IndexOf(args, "--data");
if (data >= 0 && data + 1 < args.Length)
    Environment.SetEnvironmentVariable("XDG_DATA_HOME", System.IO.Path.GetFullPath(args[data + 1]));

var phone = new Phone();
Console.WriteLine(Phone.Usage);
Console.Write(phone.Start());
string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    if (Console.IsInputRedirected)
        Console.WriteLine("> " + line);
    Console.Write(phone.Execute(line));
}
phone.Leave();
