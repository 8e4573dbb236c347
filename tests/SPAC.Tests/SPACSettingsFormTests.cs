using SPAC;
using Xunit;

public class SPACSettingsFormTests
{
    [Fact]
    public void EverySettingComesBackFromTheForm()
    {
        SPACSettings ss = new SPACSettings { port = 4321, TemplateFileName = "Cell.txt", numSignificantDigits = 5 };
        ss.iip = new SA_InstrumentInterfaceParameters
        {
            instIdx = new SA_InstID { Coll = "Trackers", instIdx = 2 },
            initializeAtStartUp = true,
            deviceIPAddress = "tracker.local",
            interfaceType = 3,
            runInSimulation = true,
            allowStartWithoutInitRequirements = true
        };

        SPACSettings back = new SPACSettings();
        using (SPACSettingsForm form = new SPACSettingsForm())
        {
            form.SetSPACSettingsForm(ss);
            form.GetSPACSettingsForm(ref back);
        }

        Assert.Equal(4321, back.port);
        Assert.Equal("Cell.txt", back.TemplateFileName);
        Assert.Equal("Trackers", back.iip.instIdx.GetColl());
        Assert.Equal(2, back.iip.instIdx.GetInstIdx());
        Assert.True(back.iip.initializeAtStartUp);
        Assert.Equal("tracker.local", back.iip.deviceIPAddress);
        Assert.Equal(3, back.iip.interfaceType);
        Assert.True(back.iip.runInSimulation);
        Assert.True(back.iip.allowStartWithoutInitRequirements);
        Assert.Equal(5, back.numSignificantDigits);
    }
}
