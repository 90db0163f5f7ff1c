/*
 * Places eleven armed suspects at fixed coordinates and turns them all on the player once the
 * scene starts. The constructor sets the listing text and anchors the callout at the first
 * suspect's position. Init spawns, arms and locks each ped to its scripted task. OnStart then
 * shows a line of dialogue and calls Attack, which hands every suspect the same shoot-at-player
 * sequence. Attack uses all eleven suspect fields, so it relies on Init having finished assigning
 * them. On-screen messages go through DrawSubtitle.
 */
using System.Threading.Tasks;
using CitizenFX.Core;
using CalloutAPI;
using CitizenFX.Core.Native;
using System;
using static CitizenFX.Core.Native.API;

namespace HighRiskArrestWarrantCallout1
{
    [CalloutProperties("High Risk Arrest Warrant", "Jordan Vale", "1.1", Probability.VeryLow)]
    public class HighRiskArrestWarrant1 : Callout
    {
        /// <summary>
        /// Each suspect field pairs with the location field of the same number below; all stay null
        /// until Init assigns them.
        /// </summary>
        private Ped suspect1;
        private Ped suspect2;
        private Ped suspect3;
        private Ped suspect4;
        private Ped suspect5;
        private Ped suspect6;
        private Ped suspect7;
        private Ped suspect8;
        private Ped suspect9;
        private Ped suspect10;
        private Ped suspect11;
        /// <summary>
        /// Fixed spawn points, all at a height of 16; the first one also serves as the callout's
        /// anchor in the constructor.
        /// </summary>
        private Vector3 sus1location = new Vector3(456, -3066, 16);
        private Vector3 sus2location = new Vector3(449, -3078, 16);
        private Vector3 sus3location = new Vector3(450, -3078, 16);
        private Vector3 sus4location = new Vector3(458, -3081, 16);
        private Vector3 sus5location = new Vector3(452, -3093, 16);
        private Vector3 sus6location = new Vector3(458, -3094, 16);
        private Vector3 sus7location = new Vector3(444, -3085, 16);
        private Vector3 sus8location = new Vector3(443, -3114, 16);
        private Vector3 sus9location = new Vector3(462, -3002, 16);
        private Vector3 sus10location = new Vector3(478, -2989, 16);
        private Vector3 sus11location = new Vector3(456, -3092, 16);
        private Random random = new Random();

        public HighRiskArrestWarrant1()
        {
            // The callout is anchored at the first suspect's coordinates, not at a point computed
            // from all eleven.
            InitBase(sus1location);
            ShortName = "**HIGH RISK** Arrest Warrant";
            CalloutDescription = "We've received information that a group of wanted males are currently at this location. They are suspected of arms-trafficking and the warrant for their arrest has just come through. It's not one we'd suggest you take on alone, as theyare assumed armed and dangerous. Use extreme caution, and consider getting backup. There is a total of 11 suspect males.";
            ResponseCode = 3;
            StartDistance = 100F;
        }

        public async override Task Init()
        {
            OnAccept(75f, BlipColor.Yellow, BlipSprite.BigCircle, 100);
            // Each spawn is awaited in turn, so the peds appear one after another in the order
            // listed; several model hashes repeat, so some suspects share a model.
            suspect1 = await SpawnPed((PedHash)436345731, sus1location);
            suspect2 = await SpawnPed((PedHash)436345731, sus2location);
            // The unchecked cast lets a negative int constant become a PedHash value; without it
            // the compiler rejects the out-of-range constant conversion.
            suspect3 = await SpawnPed(unchecked((PedHash)(-1452549652)), sus3location);
            suspect4 = await SpawnPed((PedHash)1490458366, sus4location);
            suspect5 = await SpawnPed((PedHash)1209091352, sus5location);
            suspect6 = await SpawnPed(unchecked((PedHash)(-1067576423)), sus6location);
            suspect7 = await SpawnPed((PedHash)1490458366, sus7location);
            suspect8 = await SpawnPed(unchecked((PedHash)(-1067576423)), sus8location);
            suspect9 = await SpawnPed(unchecked((PedHash)(-1067576423)), sus9location);
            suspect10 = await SpawnPed((PedHash)1490458366, sus10location);
            suspect11 = await SpawnPed((PedHash)1209091352, sus11location);
            // Every suspect gets 150 rounds, and the two true flags equip the weapon at once and
            // load the ammo, so each ped can fire as soon as Attack runs.
            suspect1.Weapons.Give(WeaponHash.MicroSMG, 150, true, true);
            suspect2.Weapons.Give(WeaponHash.SMGMk2, 150, true, true);
            suspect3.Weapons.Give(WeaponHash.MachinePistol, 150, true, true);
            suspect4.Weapons.Give(WeaponHash.SMGMk2, 150, true, true);
            suspect5.Weapons.Give(WeaponHash.Pistol50, 150, true, true);
            suspect6.Weapons.Give(WeaponHash.Revolver, 150, true, true);
            suspect7.Weapons.Give(WeaponHash.PumpShotgun, 150, true, true);
            suspect8.Weapons.Give(WeaponHash.MicroSMG, 150, true, true);
            suspect9.Weapons.Give(WeaponHash.PumpShotgun, 150, true, true);
            suspect10.Weapons.Give(WeaponHash.MicroSMG, 150, true, true);
            suspect11.Weapons.Give(WeaponHash.MachinePistol, 150, true, true);
            // AlwaysKeepTask and BlockPermanentEvents keep each ped on its scripted task instead
            // of reacting to surrounding events such as gunfire, which could otherwise replace the
            // shoot order given in Attack.
            suspect1.AlwaysKeepTask = true;
            suspect1.BlockPermanentEvents = true;
            suspect2.AlwaysKeepTask = true;
            suspect2.BlockPermanentEvents = true;
            suspect3.AlwaysKeepTask = true;
            suspect3.BlockPermanentEvents = true;
            suspect4.AlwaysKeepTask = true;
            suspect4.BlockPermanentEvents = true;
            suspect5.AlwaysKeepTask = true;
            suspect5.BlockPermanentEvents = true;
            suspect6.AlwaysKeepTask = true;
            suspect6.BlockPermanentEvents = true;
            suspect7.AlwaysKeepTask = true;
            suspect7.BlockPermanentEvents = true;
            suspect8.AlwaysKeepTask = true;
            suspect8.BlockPermanentEvents = true;
            suspect9.AlwaysKeepTask = true;
            suspect9.BlockPermanentEvents = true;
            suspect10.AlwaysKeepTask = true;
            suspect10.BlockPermanentEvents = true;
            suspect11.AlwaysKeepTask = true;
            suspect11.BlockPermanentEvents = true;
            // Shown for 5000 ms, that is five seconds, after all suspects are spawned and armed.
            DrawSubtitle("[CONTROL]: ALL AVAILABLE SWAT UNITS, HIGH RISK WARRANT COMING IN. PLEASE RESPOND.", 5000);
        }

        public override void OnStart(Ped player)
        {
            base.OnStart(player);
            // DrawSubtitle does not wait for the 3000 ms display to end, so the attack begins
            // while the line is still on screen.
            DrawSubtitle("[SUSPECT]: It's the fucking cops!", 3000);
            
            Attack(player);
        }
        public void Attack(Ped player)
        {
            // A single sequence is built once and shared by all eleven peds; it has to be closed
            // before any ped can perform it.
            var attack = new TaskSequence();
            // The target is the player passed into OnStart, and a duration of -1 gives the
            // shooting no time limit.
            attack.AddTask.ShootAt(player, -1, FiringPattern.Default);
            attack.Close();

            suspect1.Task.PerformSequence(attack);
            suspect2.Task.PerformSequence(attack);
            suspect3.Task.PerformSequence(attack);
            suspect4.Task.PerformSequence(attack);
            suspect5.Task.PerformSequence(attack);
            suspect6.Task.PerformSequence(attack);
            suspect7.Task.PerformSequence(attack);
            suspect8.Task.PerformSequence(attack);
            suspect9.Task.PerformSequence(attack);
            suspect10.Task.PerformSequence(attack);
            suspect11.Task.PerformSequence(attack);
            // The sequence object is released only after the last suspect has been given it.
            attack.Dispose();
        }

        /// <summary>
        /// Queues a message as an on-screen subtitle. The duration dur is in milliseconds, and the
        /// false argument means the text is not drawn immediately.
        /// </summary>
        private void DrawSubtitle(string message, int dur)
        {
            API.BeginTextCommandPrint("STRING");
            API.AddTextComponentSubstringPlayerName(message);
            API.EndTextCommandPrint(dur, false);
        }
    }
}
