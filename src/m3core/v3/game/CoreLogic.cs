using System.Collections.Generic;
using m3core.v3.api;
using m3core.v3.cmp;
using m3core.v3.game.cmp;
using m3core.v3.service;
using m3core.v3.type;

namespace m3core.v3.game {
/// <summary>
/// State of a running level: the field, the target and the services that act on them.
/// </summary>
public class CoreLogic {
    public IField field;
    public ITarget target;
    public ServiceConnectorDesigns sConnectorDesigns;
    public ServiceCreateFieldElements sCreateElements;
    public ServiceDeletionMatches sDeletionMatches;
    public ServiceSearchMatches sSearchMatches;
    public ServiceFillField sFillField;
    public ServiceShufflingField sShufflingField;
    public PowerUpManager powerUpManager;
    /// <summary>
    /// The level's tutorial steps in tutorial mode, null otherwise.
    /// </summary>
    public List<SGTutorial> tutorialSteps;

    /// <summary>
    /// Starts a player action: the first package it makes is the active one.
    /// </summary>
    public void beginNewRemoveIteration() {
        sDeletionMatches.numberIterativeDeletion = 1;
        sDeletionMatches.indexPassivePackage = 1;
        sDeletionMatches.pointsMatches = new List<PVector2>();
    }

    /// <summary>
    /// A cell the player acted on; a booster made by a match through it is placed there.
    /// </summary>
    public void addPointMatch(PVector2 position) {
        sDeletionMatches.pointsMatches.Add(position.Clone());
    }

    public void buildPowerUpActionPackage(TypePower power, BoosterFeatures features) {
        sDeletionMatches.buildPowerUpPackage(power, features);
        resetMarks();
    }

    /// <summary>
    /// Clears the per-pass marks of every piece and floor.
    /// </summary>
    public void resetMarks() {
        foreach (IBox box in field.boxes) {
            box.resetElementMarks();
            if (box.substrate != null) {
                box.substrate.busy = false;
            }
        }
    }
}
}
