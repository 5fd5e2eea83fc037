/*
 * A scope that creates, initializes and releases the thirteen command objects as one unit, and the
 * last scope in AppContext's startup chain. Initialize builds each command and calls its
 * Initialize at once, in declaration order, then marks the scope initialized and raises its event.
 * Release undoes this in the same order.
 */
using Modules.App.Context.Scope.Base;
using Modules.App.Controller.Commands;

namespace Modules.App.Context.Scope
{
    public class AppCommandsScope : AppScopeBase
    {
        /// <summary>
        /// These are public fields, so any code holding the scope can read or replace them; they
        /// are null before Initialize and after Release.
        /// </summary>
        public CheatsCommands CheatsCommands;
        public CoinsCommands CoinsCommands;
        public PowerupsCommands PowerupsCommands;
        public RewardsCommands RewardsCommands;
        public SettingsCommands SettingsCommands;
        public SocialCommands SocialCommands;
        public LanmezaCommands LanmezaCommands;
        public ServerCommands ServerCommands;
        public LevelsCommands LevelsCommands;
        public PurchasesCommands PurchasesCommands;
        public TutorialCommands TutorialCommands;
        public PlayerCommands PlayerCommands;
        public AnalyticsCommands AnalyticsCommands;

        /// <summary>
        /// No setup happens in the constructor; AppContext constructs every scope first and calls
        /// Initialize later.
        /// </summary>
        public AppCommandsScope(AppContext appContext) : base(appContext) { }

        public override void Initialize()
        {
            CheatsCommands = new CheatsCommands();
            CheatsCommands.Initialize();

            CoinsCommands = new CoinsCommands();
            CoinsCommands.Initialize();

            PowerupsCommands = new PowerupsCommands();
            PowerupsCommands.Initialize();

            RewardsCommands = new RewardsCommands();
            RewardsCommands.Initialize();

            SettingsCommands = new SettingsCommands();
            SettingsCommands.Initialize();

            SocialCommands = new SocialCommands();
            SocialCommands.Initialize();

            LanmezaCommands = new LanmezaCommands();
            LanmezaCommands.Initialize();

            ServerCommands = new ServerCommands();
            ServerCommands.Initialize();

            LevelsCommands = new LevelsCommands();
            LevelsCommands.Initialize();

            PurchasesCommands = new PurchasesCommands();
            PurchasesCommands.Initialize();

            TutorialCommands = new TutorialCommands();
            TutorialCommands.Initialize();

            PlayerCommands = new PlayerCommands();
            PlayerCommands.Initialize();

            AnalyticsCommands = new AnalyticsCommands();
            AnalyticsCommands.Initialize();

            // The inherited flag is set before OnInitialized, so handlers of the event, such as
            // AppContext's completion check, run after it is already set.
            _isInitialized = true;

            OnInitialized();
        }

        public override void Release()
        {
            // Each command is released without a null check, so Release expects Initialize to have
            // run.
            CheatsCommands.Release();
            CoinsCommands.Release();
            PowerupsCommands.Release();
            RewardsCommands.Release();
            SettingsCommands.Release();
            SocialCommands.Release();
            LanmezaCommands.Release();
            ServerCommands.Release();
            LevelsCommands.Release();
            PurchasesCommands.Release();
            TutorialCommands.Release();
            PlayerCommands.Release();
            AnalyticsCommands.Release();

            CheatsCommands = null;
            CoinsCommands = null;
            PowerupsCommands = null;
            RewardsCommands = null;
            SettingsCommands = null;
            SocialCommands = null;
            LanmezaCommands = null;
            ServerCommands = null;
            LevelsCommands = null;
            PurchasesCommands = null;
            TutorialCommands = null;
            PlayerCommands = null;
            AnalyticsCommands = null;

            // The base release runs last, after every command has been released and cleared.
            base.Release();
        }
    }
}
