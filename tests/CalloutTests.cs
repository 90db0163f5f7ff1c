/*
 * Checks HighRiskArrestWarrant1 at each of its three stages: as constructed and offered, after
 * Init, and after OnStart. Each fact builds its own callout, but API.Subtitle and SubtitleDuration
 * are static, so a subtitle check reads whatever print ran last; each fact that checks them first
 * runs the step that prints.
 */
using System.Reflection;
using System.Threading.Tasks;
using CalloutAPI;
using CitizenFX.Core;
using CitizenFX.Core.Native;
using HighRiskArrestWarrantCallout1;
using Xunit;
using static CitizenFX.Core.WeaponHash;

public class CalloutTests
{
    [Fact]
    public void OfferedWithItsDispatchDetails()
    {
        var properties = typeof(HighRiskArrestWarrant1).GetCustomAttribute<CalloutPropertiesAttribute>();
        Assert.Equal("High Risk Arrest Warrant", properties.Name);
        Assert.Equal(Probability.VeryLow, properties.Probability);

        var callout = new HighRiskArrestWarrant1();
        // These values are already set at construction, before Init runs.
        Assert.Equal(new Vector3(456, -3066, 16), callout.Location);
        Assert.Equal(3, callout.ResponseCode);
        Assert.Equal(100F, callout.StartDistance);
    }

    [Fact]
    public async Task AcceptedMarksTheAreaAndSpawnsElevenArmedSuspects()
    {
        var callout = new HighRiskArrestWarrant1();
        await callout.Init();

        Assert.Equal(75f, callout.AreaRadius);
        Assert.Equal(BlipColor.Yellow, callout.AreaColor);
        Assert.Equal(BlipSprite.BigCircle, callout.AreaSprite);
        Assert.Equal(100, callout.AreaAlpha);
        var spots = new[]
        {
            new Vector3(456, -3066, 16), new Vector3(449, -3078, 16), new Vector3(450, -3078, 16),
            new Vector3(458, -3081, 16), new Vector3(452, -3093, 16), new Vector3(458, -3094, 16),
            new Vector3(444, -3085, 16), new Vector3(443, -3114, 16), new Vector3(462, -3002, 16),
            new Vector3(478, -2989, 16), new Vector3(456, -3092, 16)
        };
        // PedHash is a uint enum, so the expected models are kept as int and the cast below is
        // unchecked to let the negative values match.
        var models = new[] { 436345731, 436345731, -1452549652, 1490458366, 1209091352, -1067576423, 1490458366, -1067576423, -1067576423, 1490458366, 1209091352 };
        var weapons = new[] { MicroSMG, SMGMk2, MachinePistol, SMGMk2, Pistol50, Revolver, PumpShotgun, MicroSMG, PumpShotgun, MicroSMG, MachinePistol };
        Assert.Equal(11, callout.Peds.Count);
        for (int i = 0; i < 11; i++)
        {
            var suspect = callout.Peds[i];
            Assert.Equal(spots[i], suspect.Position);
            Assert.Equal(models[i], unchecked((int)suspect.Model));
            Assert.Equal(weapons[i], suspect.Weapons.Current);
            Assert.Equal(150, suspect.Weapons.Ammo);
            Assert.True(suspect.AlwaysKeepTask && suspect.BlockPermanentEvents);
        }
        // Only the prefix is checked, so the rest of the subtitle text may change without failing
        // this.
        Assert.StartsWith("[CONTROL]", API.Subtitle);
        Assert.Equal(5000, API.SubtitleDuration);
    }

    [Fact]
    public async Task ArrivalMakesEverySuspectShootAtTheOfficer()
    {
        var callout = new HighRiskArrestWarrant1();
        await callout.Init();
        // OnStart is called directly with no distance check, so this position is never compared
        // with StartDistance.
        var officer = new Ped(default(PedHash), new Vector3(456, -3000, 16));
        callout.OnStart(officer);

        Assert.StartsWith("[SUSPECT]", API.Subtitle);
        Assert.Equal(3000, API.SubtitleDuration);
        Assert.Equal(11, callout.Peds.Count);
        foreach (var suspect in callout.Peds)
        {
            var sequence = suspect.Task.Sequence;
            // PerformSequence throws unless the sequence is closed, and disposing after handing it
            // over still leaves the ped's Sequence in place.
            Assert.True(sequence.IsClosed && sequence.IsDisposed);
            // Single fails on zero tasks as well as on more than one.
            var shoot = Assert.Single(sequence.AddTask.Added);
            // Same checks reference identity, so the target must be this exact officer object.
            Assert.Same(officer, shoot.Target);
            Assert.Equal(-1, shoot.Duration);
            Assert.Equal(FiringPattern.Default, shoot.Pattern);
        }
    }
}
