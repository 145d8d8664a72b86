// The start: example/ -- --model FILE [--shop alrotec|elvolix] [--platform Android|IPhonePlayer]
// reads the user's actions, a line each, and prints what the screen shows after each.
using System;
using System.IO;
using Dravolio.AugmentedRealityProductModel.V1;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Returns 2 without --model, otherwise 0 once input ends or the app quits.
    /// </summary>
    public static int Main(string[] args)
    {
        string Option(string name, string fallback)
        {
            // A flag given as the last argument has no value, so the fallback is used.
            var at = Array.IndexOf(args, "--" + name);
            return at >= 0 && at + 1 < args.Length ? args[at + 1] : fallback;
        }

        var model = Option("model", null);
        if (model == null)
        {
            Console.Error.WriteLine("usage: --model FILE [--shop alrotec|elvolix] [--platform Android|IPhonePlayer]");
            return 2;
        }

        // This must come before the Host, whose first scene's scripts read the model.
        GlobalDataController.SetOriginAugmentedRealityProductModel(
            JsonUtility.FromJson<AugmentedRealityProductModel>(File.ReadAllText(model)));
        // Enum.Parse is case-sensitive, and a bad name throws before the loop starts.
        Application.platform = Enum.Parse<RuntimePlatform>(Option("platform", "Android"));
        var host = new Host(Enum.Parse<Shop>(Option("shop", "alrotec")));
        Console.WriteLine(host.Screen());
        string line;
        while (!host.Quit && (line = Console.ReadLine()) != null)
        {
            // Blank lines are neither echoed nor answered with a screen.
            if (line.Trim().Length == 0) continue;
            Console.WriteLine("> " + line);
            try
            {
                host.Do(line);
            }
            catch (Exception e)
            {
                // Reflection wraps a script's exception in TargetInvocationException;
                // GetBaseException gives back the script's own message.
                Console.WriteLine(e.GetBaseException().Message);
            }

            Console.WriteLine(host.Screen());
        }

        return 0;
    }
}
