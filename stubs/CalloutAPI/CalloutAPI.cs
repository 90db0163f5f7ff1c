// Stand-in for FivePD's CalloutAPI, the program that loads callouts and runs only inside the game:
// it keeps what a callout asks of its host in plain fields, so that a host or a test can read it.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CitizenFX.Core;

namespace CalloutAPI
{
    public enum Probability
    {
        VeryLow
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CalloutPropertiesAttribute : Attribute
    {
        public readonly string Name;
        public readonly string Author;
        public readonly string Version;
        public readonly Probability Probability;

        public CalloutPropertiesAttribute(string name, string author, string version, Probability probability)
        {
            Name = name;
            Author = author;
            Version = version;
            Probability = probability;
        }
    }

    public abstract class Callout
    {
        public Vector3 Location;
        public string ShortName;
        public string CalloutDescription;
        public int ResponseCode;
        public float StartDistance;
        public float AreaRadius;
        public BlipColor AreaColor;
        public BlipSprite AreaSprite;
        public int AreaAlpha;
        public readonly List<Ped> Peds = new List<Ped>();

        public abstract Task Init();

        public virtual void OnStart(Ped player)
        {
        }

        protected void InitBase(Vector3 location)
        {
            Location = location;
        }

        protected void OnAccept(float circleRadius, BlipColor color, BlipSprite sprite, int alpha)
        {
            AreaRadius = circleRadius;
            AreaColor = color;
            AreaSprite = sprite;
            AreaAlpha = alpha;
        }

        protected Task<Ped> SpawnPed(PedHash model, Vector3 position)
        {
            var ped = new Ped(model, position);
            Peds.Add(ped);
            return Task.FromResult(ped);
        }
    }
}
