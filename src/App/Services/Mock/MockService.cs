/*
 * Fills three application models with fixed, hard-coded content: a list of gameplay tips, nine
 * in-game visual environments, and a set of rate-us level numbers. Each Initialize method builds a
 * fresh collection and assigns it to a model reached through _appInject, which MockService
 * inherits from ServiceBase. Because each call assigns a new collection, repeated calls replace
 * earlier content rather than adding to it. InitializeMocks runs all three in a fixed order, but
 * none reads another's output, so each can also be called alone.
 */
using System.Collections.Generic;
using Modules.App.Data.Environments;
using Modules.App.Data.RateUs;
using Modules.App.Data.Tips;
using Modules.App.Models;
using Modules.App.Services.Base;
using Modules.App.Services.Const;
using Modules.App.Services.Resource.Colors;
using Modules.App.Services.Resource.Colors.Const;
using Modules.App.Services.Resource.Sprites.Const;

namespace Modules.App.Services.Mock
{
    public class MockService : ServiceBase
    {
        /// <summary>
        /// The constructor does no work; the models are only filled when one of the Initialize
        /// methods is called.
        /// </summary>
        public MockService()
        {
        }

        /// <summary>
        /// Runs the three fillers one after another; none depends on another's result, so
        /// reordering them changes nothing in this code.
        /// </summary>
        public void InitializeMocks()
        {
            InitializeInGameEnvironments();
            InitializeTips();
            InitializeRateUsLevels();
        }

        public void InitializeTips()
        {
            // Eight tips, each carrying only a text key from AppTexts; the list order here is the
            // order stored in TipsModel.Tips.
            var tips = new List<Tip>
            {
                new Tip {Key = AppTexts.Hint_ComboBoosters},
                new Tip {Key = AppTexts.Hint_Match5CreateSuperBooster},
                new Tip {Key = AppTexts.Hint_Match5_L_T},
                new Tip {Key = AppTexts.Hint_PowerupShuffle},
                new Tip {Key = AppTexts.Hint_PowerupSwapTwo},
                new Tip {Key = AppTexts.Hint_PowerupRemoveOne},
                new Tip {Key = AppTexts.Hint_PowerupRemoveLine},
                new Tip {Key = AppTexts.Hint_PowerupRemove3Group3x3},
            };

            _appInject.TipsModel.Tips = tips;
        }

        public void InitializeInGameEnvironments()
        {
            // Nine environments numbered 1 to 9, where the header sprite and both cat colours
            // follow the number. Only two footer sprites are used: numbers 1 to 6 alternate, with
            // odd numbers on footer 1 and even numbers on footer 2, while 7, 8 and 9 all use
            // footer 1.
            var inGameEnvironments = new[]
            {
                new InGameEnvironment
                {
                    // Number is set explicitly on each entry and equals the array index plus one,
                    // so index 0 holds Number 1 and index 8 holds Number 9.
                    Number = 1,
                    FooterSprite = AppSprites.InGameBackFooter1,
                    HeaderSprite = AppSprites.InGameBackHeader1,
                    CatTintColor = AppColors.CatTint1,
                    CatRimColor = AppColors.CatRim1,
                },
                new InGameEnvironment
                {
                    Number = 2,
                    FooterSprite = AppSprites.InGameBackFooter2,
                    HeaderSprite = AppSprites.InGameBackHeader2,
                    CatTintColor = AppColors.CatTint2,
                    CatRimColor = AppColors.CatRim2,
                },
                new InGameEnvironment
                {
                    Number = 3,
                    FooterSprite = AppSprites.InGameBackFooter1,
                    HeaderSprite = AppSprites.InGameBackHeader3,
                    CatTintColor = AppColors.CatTint3,
                    CatRimColor = AppColors.CatRim3,
                },
                new InGameEnvironment
                {
                    Number = 4,
                    FooterSprite = AppSprites.InGameBackFooter2,
                    HeaderSprite = AppSprites.InGameBackHeader4,
                    CatTintColor = AppColors.CatTint4,
                    CatRimColor = AppColors.CatRim4,
                },
                new InGameEnvironment
                {
                    Number = 5,
                    FooterSprite = AppSprites.InGameBackFooter1,
                    HeaderSprite = AppSprites.InGameBackHeader5,
                    CatTintColor = AppColors.CatTint5,
                    CatRimColor = AppColors.CatRim5,
                },
                new InGameEnvironment
                {
                    Number = 6,
                    FooterSprite = AppSprites.InGameBackFooter2,
                    HeaderSprite = AppSprites.InGameBackHeader6,
                    CatTintColor = AppColors.CatTint6,
                    CatRimColor = AppColors.CatRim6,
                },
                new InGameEnvironment
                {
                    Number = 7,
                    FooterSprite = AppSprites.InGameBackFooter1,
                    HeaderSprite = AppSprites.InGameBackHeader7,
                    CatTintColor = AppColors.CatTint7,
                    CatRimColor = AppColors.CatRim7,
                },
                new InGameEnvironment
                {
                    Number = 8,
                    FooterSprite = AppSprites.InGameBackFooter1,
                    HeaderSprite = AppSprites.InGameBackHeader8,
                    CatTintColor = AppColors.CatTint8,
                    CatRimColor = AppColors.CatRim8,
                },
                new InGameEnvironment
                {
                    Number = 9,
                    FooterSprite = AppSprites.InGameBackFooter1,
                    HeaderSprite = AppSprites.InGameBackHeader9,
                    CatTintColor = AppColors.CatTint9,
                    CatRimColor = AppColors.CatRim9,
                },
            };

            // Stored as an array, whereas the tips and rate-us levels are stored as List
            // instances.
            _appInject.EnvironmentModel.InGameEnvironments = inGameEnvironments;
        }

        public void InitializeRateUsLevels()
        {
            // Three fixed level numbers, 9, 12 and 17, in ascending order; no other RateUsLevel
            // member is set.
            var levels = new List<RateUsLevel>
            {
                new RateUsLevel {Number = 9},
                new RateUsLevel {Number = 12},
                new RateUsLevel {Number = 17},
            };

            _appInject.RateUsModel.RateUsLevels = levels;
        }
    }
}
