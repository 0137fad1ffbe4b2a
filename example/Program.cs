using System;
using UnityEngine;

Host.Start();
string line;
while (!Application.quitRequested && (line = Console.ReadLine()) != null)
{
    // Errors print with the usage, and reading continues.
    try
    {
        Host.Run(line);
    }
    catch (Exception e)
    {
        Console.WriteLine(e.Message);
        Console.WriteLine(Host.Commands);
    }
}
