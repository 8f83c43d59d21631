/*
 * Runs the add-in's commands against freshly built UIApplication objects: toggling the pane that
 * OnStartup registered, a toggle that fails inside, availability by edition and sign-in, and the
 * update command with a fake link handler. Edition, pane, sign-in and log path are statics shared
 * by all tests, so a test that changes one puts it back in a finally block.
 */
using System.Diagnostics;
using System.IO;
using AlroVel.Common.Authorization;
using AlroVel.Revit.SmartBrowser.LoggerUtilities;
using AlroVel.SmartBrowser;
using AlroVel.SmartBrowser.Commands;
using AlroVel.SmartBrowser.Common.Cloud.Models;
using AlroVel.SmartBrowser.Models;
using AlroVel.SmartBrowser.UI.ViewModels.Events;
using Autodesk.Revit.UI;
using Prism.Events;
using Xunit;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;

// The commands share statics (edition, pane, settings paths) and WinForms wants one thread.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CommandsTests
{
    /// <summary>
    /// A fresh UIApplication per call means registering the add-in's pane again cannot collide with
    /// a pane registered by an earlier test.
    /// </summary>
    private static UIApplication StartAddIn()
    {
        var uiApp = new UIApplication(new RevitApplication());
        new SmartBrowserApplication().OnStartup(new UIControlledApplication(uiApp));
        return uiApp;
    }

    [Fact]
    public void ToggleShowsThenHidesThePaneTheStartRegistered()
    {
        var uiApp = StartAddIn();
        var aggregator = new EventAggregator();
        var published = 0;
        // This counts publications of MainVisibilityChangedEvent; across the two presses below,
        // exactly one is expected.
        aggregator.GetEvent<MainVisibilityChangedEvent>().Subscribe(() => published++);
        cSmartBrowserVisibilityToggle.SetEvent(aggregator);
        var pane = uiApp.GetDockablePane(cSmartBrowserVisibilityToggle.SmartBrowserDockDockablePaneId);

        Assert.Equal(Result.Succeeded, new cSmartBrowserVisibilityToggle().Start(uiApp));
        Assert.True(pane.IsShown());
        Assert.Equal(Result.Succeeded, new cSmartBrowserVisibilityToggle().Start(uiApp));
        Assert.False(pane.IsShown());
        Assert.Equal(1, published);

        // Publishing LoginFailureEvent on the aggregator handed over by SetEvent must show the
        // hidden pane again without any press.
        aggregator.GetEvent<LoginFailureEvent>().Publish();
        Assert.True(pane.IsShown());
    }

    [Fact]
    public void ToggleFailureIsLoggedAndStillSucceeds()
    {
        var log = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".log");
        var savedLog = LoggingUtilities.LogFilePath;
        var savedPane = cSmartBrowserVisibilityToggle.SmartBorwserDockablePane;
        LoggingUtilities.LogFilePath = log;
        // With no pane, Start hits a null reference; the command must still report Succeeded and
        // write the exception text into the redirected log.
        cSmartBrowserVisibilityToggle.SmartBorwserDockablePane = null;
        try
        {
            Assert.Equal(Result.Succeeded, new cSmartBrowserVisibilityToggle().Start(new UIApplication(new RevitApplication())));
        }
        finally
        {
            LoggingUtilities.LogFilePath = savedLog;
            cSmartBrowserVisibilityToggle.SmartBorwserDockablePane = savedPane;
        }
        Assert.Contains("Object reference", File.ReadAllText(log));
    }

    [Fact]
    public void CloudEditionNeedsASignedInUserHoldingTheCommandsPermission()
    {
        var uiApp = new UIApplication(new RevitApplication());
        var saved = Core.SmartBrowserVersion;
        try
        {
            // FamilyBrowserMUI needs no sign-in. Under PelvitiaCloud, a signed-out user gets
            // nothing, and a user signed in with only "browse" may run cProjectBrowser but not
            // cUpgradeFamilies.
            Core.SmartBrowserVersion = SmartBrowserType.FamilyBrowserMUI;
            Assert.True(new cUpgradeFamilies().IsCommandAvailable(uiApp, null));
            Core.SmartBrowserVersion = SmartBrowserType.PelvitiaCloud;
            Assert.False(new cUpgradeFamilies().IsCommandAvailable(uiApp, null));
            IdentityManager.SignIn(new User(), "browse");
            Assert.False(new cUpgradeFamilies().IsCommandAvailable(uiApp, null));
            Assert.True(new cProjectBrowser().IsCommandAvailable(uiApp, null));
        }
        finally
        {
            IdentityManager.SignOut();
            Core.SmartBrowserVersion = saved;
        }
    }

    [Fact]
    public void UpdateHandsTheConfiguredAddressToTheLinkHandler()
    {
        var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        var received = Path.Combine(dir, "received");
        var handler = Path.Combine(dir, "xdg-open");
        // A shell script named xdg-open, put first on PATH, takes the place of the system link
        // handler and writes its first argument to the received file.
        File.WriteAllText(handler, "#!/bin/sh\necho \"$1\" > '" + received + "'\n");
        Process.Start("chmod", "+x " + handler).WaitForExit();
        Environment.SetEnvironmentVariable("PATH", dir + ":" + Environment.GetEnvironmentVariable("PATH"));
        var message = "";

        Assert.Equal(Result.Succeeded, new cUpdate().Execute(new ExternalCommandData(new UIApplication(new RevitApplication())), ref message, null));

        // The handler runs as a separate process, so the test polls up to 50 times at 100 ms,
        // about 5 seconds, for its output.
        for (var i = 0; i < 50 && !File.Exists(received); i++) Thread.Sleep(100);
        Assert.Equal("http://localhost:8080/update/", File.ReadAllText(received).Trim());
    }
}
