/*
 * Loads the HighRiskArrestWarrantCallout1.net assembly and runs each qualifying callout type
 * through the host's steps in order. It prints the dispatch details, awaits Init, prints the area
 * and peds, moves an officer in, calls OnStart, then prints each ped's shoot tasks. The area
 * fields and Peds are read only after Init, and the task sequences only after OnStart.
 */
using System;
using System.Reflection;
using System.Threading.Tasks;
using CalloutAPI;
using CitizenFX.Core;

// Does FivePD's part with the callouts in the assembly: offers each, accepts it and brings an officer
// within its start distance.
public static class Program
{
    public static async Task Main()
    {
        foreach (var type in Assembly.Load("HighRiskArrestWarrantCallout1.net").GetTypes())
        {
            var properties = type.GetCustomAttribute<CalloutPropertiesAttribute>();
            // IsSubclassOf is false for Callout itself, so the abstract base is skipped and never
            // reaches CreateInstance.
            if (properties == null || !type.IsSubclassOf(typeof(Callout)))
            {
                continue;
            }
            // Needs a public parameterless constructor; CreateInstance throws otherwise.
            var callout = (Callout)Activator.CreateInstance(type);
            Console.WriteLine($"Offered: {properties.Name} by {properties.Author}, version {properties.Version}, probability {properties.Probability}");
            Console.WriteLine($"{callout.ShortName}, code {callout.ResponseCode}: {callout.CalloutDescription}");

            await callout.Init();
            Console.WriteLine($"Accepted: {callout.AreaColor} {callout.AreaSprite} of radius {callout.AreaRadius}, alpha {callout.AreaAlpha}, at {Place(callout.Location)}");
            foreach (var ped in callout.Peds)
            {
                Console.WriteLine($"Suspect {ped.Model} at {Place(ped.Position)}: {ped.Weapons.Current}, {ped.Weapons.Ammo} rounds, keeps task {ped.AlwaysKeepTask}, blocks events {ped.BlockPermanentEvents}");
            }

            var officer = new Ped(default(PedHash), callout.Location);
            // Position is a field holding a struct, so this changes the officer's own value in
            // place. With a StartDistance of 100 the officer starts 240 away, and the loop prints
            // 240, 180 and 120, then stops at 60.
            officer.Position.Y += 240;
            float distance;
            while ((distance = Vector3.Distance(officer.Position, callout.Location)) > callout.StartDistance)
            {
                Console.WriteLine($"Officer {distance} units away");
                officer.Position.Y -= 60;
            }
            Console.WriteLine($"Officer {distance} units away, within {callout.StartDistance}: starting");
            callout.OnStart(officer);
            foreach (var ped in callout.Peds)
            {
                // Sequence stays null until PerformSequence, so this expects OnStart to have given
                // every ped one.
                foreach (var task in ped.Task.Sequence.AddTask.Added)
                {
                    // Ped has no equality override, so this compares references.
                    var target = task.Target == officer ? "the officer" : "someone else";
                    Console.WriteLine($"Suspect {ped.Model} shoots at {target} for {task.Duration} ms ({task.Pattern} firing)");
                }
            }
        }
    }

    private static string Place(Vector3 position)
    {
        return $"({position.X}, {position.Y}, {position.Z})";
    }
}
