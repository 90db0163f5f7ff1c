// Stand-in for FiveM's client API CitizenFX.Core, which no registry serves and which runs only inside
// the game: it keeps what a script asks of the game in plain fields, so that a host or a test can read it.
using System;
using System.Collections.Generic;

namespace CitizenFX.Core
{
    public struct Vector3
    {
        public float X;
        public float Y;
        public float Z;

        public Vector3(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            float x = a.X - b.X, y = a.Y - b.Y, z = a.Z - b.Z;
            return (float)Math.Sqrt(x * x + y * y + z * z);
        }
    }

    public enum PedHash : uint
    {
    }

    public enum WeaponHash : uint
    {
        MicroSMG,
        SMGMk2,
        MachinePistol,
        Pistol50,
        Revolver,
        PumpShotgun
    }

    public enum BlipColor
    {
        Yellow
    }

    public enum BlipSprite
    {
        BigCircle
    }

    public enum FiringPattern
    {
        Default
    }

    public class Ped
    {
        public PedHash Model;
        public Vector3 Position;
        public bool AlwaysKeepTask;
        public bool BlockPermanentEvents;
        public readonly WeaponCollection Weapons = new WeaponCollection();
        public readonly Tasks Task = new Tasks();

        public Ped(PedHash model, Vector3 position)
        {
            Model = model;
            Position = position;
        }
    }

    public class WeaponCollection
    {
        // Null until the ped is given a weapon.
        public WeaponHash? Current;
        public int Ammo;

        public void Give(WeaponHash weapon, int ammo, bool equipNow, bool isAmmoLoaded)
        {
            Current = weapon;
            Ammo = ammo;
        }
    }

    public class ShootAtTask
    {
        public Ped Target;
        public int Duration;
        public FiringPattern Pattern;
    }

    // A ped's tasks, or the tasks added to a sequence.
    public class Tasks
    {
        public readonly List<ShootAtTask> Added = new List<ShootAtTask>();
        public TaskSequence Sequence;

        public void ShootAt(Ped target, int duration, FiringPattern pattern)
        {
            Added.Add(new ShootAtTask { Target = target, Duration = duration, Pattern = pattern });
        }

        public void PerformSequence(TaskSequence sequence)
        {
            if (!sequence.IsClosed)
            {
                throw new InvalidOperationException("A task sequence must be closed before a ped performs it.");
            }
            Sequence = sequence;
        }
    }

    // Disposing frees the game's sequence slot; peds already performing it go on.
    public class TaskSequence : IDisposable
    {
        public readonly Tasks AddTask = new Tasks();
        public bool IsClosed;
        public bool IsDisposed;

        public void Close()
        {
            IsClosed = true;
        }

        public void Dispose()
        {
            IsDisposed = true;
        }
    }
}

namespace CitizenFX.Core.Native
{
    public static class API
    {
        public static string Subtitle;
        public static int SubtitleDuration;
        private static string pending;

        public static void BeginTextCommandPrint(string format)
        {
            pending = "";
        }

        public static void AddTextComponentSubstringPlayerName(string text)
        {
            pending += text;
        }

        public static void EndTextCommandPrint(int duration, bool drawImmediately)
        {
            Subtitle = pending;
            SubtitleDuration = duration;
            Console.WriteLine("[subtitle, " + duration + " ms] " + pending);
        }
    }
}
