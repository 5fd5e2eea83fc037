/*
 * Builds a ServiceConnectorDesigns filled with fixed values. These cover the score for a firework
 * booster, the booster each match shape creates, and the power that results from combining two
 * boosters. They also set point values per match shape, per element type, per booster item and per
 * booster. Each key or pair appears once in its table, and each combo pair is listed in one order
 * only.
 */
using m3core.v3.type;
using m3core.v3.service;
using m3core.v3.cmp;
using Newtonsoft.Json;

namespace m3core.v3.json
{
    public class JSGConnectorDesigns
    {
        public JSGConnectorDesigns()
        {
        }

        public ServiceConnectorDesigns generateConfig()
        {
            var config = new ServiceConnectorDesigns();

            config.scoreFireworkBooster = 3000;
            config.addTiedMatchBoosters(TypeMatchMask.MASK_MATCH5_HOR, TypePower.BOOSTER_SUPER);
            config.addTiedMatchBoosters(TypeMatchMask.MASK_MATCH5_VER, TypePower.BOOSTER_SUPER);
            // Shape and result cross: a horizontal four-match creates a vertical line booster, and
            // a vertical four-match creates a horizontal one.
            config.addTiedMatchBoosters(TypeMatchMask.MASK_MATCH4_HOR, TypePower.BOOSTER_LINE_VER);
            config.addTiedMatchBoosters(TypeMatchMask.MASK_MATCH4_VER, TypePower.BOOSTER_LINE_HOR);

            // T and L shapes both give the 3x3 bomb.
            config.addTiedMatchBoosters(TypeMatchMask.MASK_T, TypePower.BOOSTER_BOMB_3x3);
            config.addTiedMatchBoosters(TypeMatchMask.MASK_L, TypePower.BOOSTER_BOMB_3x3);

            // Two line boosters of any orientation combine into a cross line. A bomb with a line
            // gives a three-wide line in that line's direction.
            config.addComboBooster(TypePower.BOOSTER_LINE_HOR, TypePower.BOOSTER_LINE_HOR, TypePower.COMBO_CROSS_LINE);
            config.addComboBooster(TypePower.BOOSTER_LINE_HOR, TypePower.BOOSTER_LINE_VER, TypePower.COMBO_CROSS_LINE);
            config.addComboBooster(TypePower.BOOSTER_LINE_VER, TypePower.BOOSTER_LINE_VER, TypePower.COMBO_CROSS_LINE);
            config.addComboBooster(TypePower.BOOSTER_BOMB_3x3, TypePower.BOOSTER_BOMB_3x3, TypePower.COMBO_BIG_BOMB);
            config.addComboBooster(TypePower.BOOSTER_BOMB_3x3, TypePower.BOOSTER_LINE_HOR, TypePower.COMBO_LINE_3_HOR);
            config.addComboBooster(TypePower.BOOSTER_BOMB_3x3, TypePower.BOOSTER_LINE_VER, TypePower.COMBO_LINE_3_VER);
            // A super booster paired with NO_POWER maps back to a super booster.
            config.addComboBooster(TypePower.BOOSTER_SUPER, TypePower.NO_POWER, TypePower.BOOSTER_SUPER);
            config.addComboBooster(TypePower.BOOSTER_SUPER, TypePower.BOOSTER_LINE_HOR, TypePower.COMBO_SUPER_LINES);
            config.addComboBooster(TypePower.BOOSTER_SUPER, TypePower.BOOSTER_LINE_VER, TypePower.COMBO_SUPER_LINES);
            config.addComboBooster(TypePower.BOOSTER_SUPER, TypePower.BOOSTER_BOMB_3x3, TypePower.COMBO_SUPER_BOMB);
            config.addComboBooster(TypePower.BOOSTER_SUPER, TypePower.BOOSTER_SUPER, TypePower.COMBO_SUPER_DUPER);

            // Match-shape points rise with size: 120 for four in a row, 200 for a T or L, and 250
            // for five.
            config.addPointsPreMatch(TypeMatchMask.MASK_MATCH4_HOR, 120);
            config.addPointsPreMatch(TypeMatchMask.MASK_MATCH4_VER, 120);
            config.addPointsPreMatch(TypeMatchMask.MASK_MATCH5_HOR, 250);
            config.addPointsPreMatch(TypeMatchMask.MASK_MATCH5_VER, 250);
            config.addPointsPreMatch(TypeMatchMask.MASK_T, 200);
            config.addPointsPreMatch(TypeMatchMask.MASK_L, 200);

            // A GRAB scores 500, which is 25 times a jewel's 20.
            config.addPointsPreProperty(TypeElement.JEWEL, 20);
            config.addPointsPreProperty(TypeElement.TROGGLEHUMPERS, 20);
            config.addPointsPreProperty(TypeElement.SUBSTRATE, 50);
            config.addPointsPreProperty(TypeElement.GRAB, 500);

            // Every listed booster item scores the same 60 points; POWER_UP_SWAP and
            // POWER_UP_SHUFFLE are not among them.
            config.addPointsPreBoosterItem(TypePower.BOOSTER_BOMB_3x3, 60);
            config.addPointsPreBoosterItem(TypePower.BOOSTER_LINE_HOR, 60);
            config.addPointsPreBoosterItem(TypePower.BOOSTER_LINE_VER, 60);
            config.addPointsPreBoosterItem(TypePower.COMBO_BOMB_5x6, 60);
            config.addPointsPreBoosterItem(TypePower.COMBO_BOMB_6x5, 60);
            config.addPointsPreBoosterItem(TypePower.COMBO_CROSS_LINE, 60);
            config.addPointsPreBoosterItem(TypePower.COMBO_LINE_3_HOR, 60);
            config.addPointsPreBoosterItem(TypePower.COMBO_LINE_3_VER, 60);
            config.addPointsPreBoosterItem(TypePower.BOOSTER_SUPER, 60);
            config.addPointsPreBoosterItem(TypePower.COMBO_SUPER_DUPER, 60);
            config.addPointsPreBoosterItem(TypePower.POWER_UP_LINE_HOR, 60);
            config.addPointsPreBoosterItem(TypePower.POWER_UP_LINE_VER, 60);
            config.addPointsPreBoosterItem(TypePower.POWER_UP_AREA_3, 60);
            config.addPointsPreBoosterItem(TypePower.POWER_UP_REMOVE_ONE, 60);

            // Each booster is worth the same as the match shape that creates it: 120 for a line
            // (from a four-match), 200 for a bomb (from a T or L) and 250 for a super (from a
            // five-match).
            config.addPointsPreBooster(TypePower.BOOSTER_LINE_HOR, 120);
            config.addPointsPreBooster(TypePower.BOOSTER_LINE_VER, 120);
            config.addPointsPreBooster(TypePower.BOOSTER_BOMB_3x3, 200);
            config.addPointsPreBooster(TypePower.BOOSTER_SUPER, 250);

            return config;
        }
    }
}
