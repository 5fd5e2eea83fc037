/*
 * Contract for a level goal: its goal settings, move limit, star borders, and the counters the
 * game raises or lowers as pieces go. CoreConfigurator takes the object straight from the level
 * config and calls resetProgress on that same object at each load, reload included.
 */
using System.Collections.Generic;
using m3core.v3.cmp;
using m3core.v3.service;
using m3core.v3.type;

namespace m3core.v3.api {
/// <summary>
/// Level goal as the game reads it; the contract of impl.Target.
/// </summary>
public interface ITarget {
    bool complete { get; set; }
    TypeTarget type { get; set; }
    TrLimitation limitation { get; set; }
    List<StarBorder> stars { get; set; }
    List<TrSetting> configuration { get; set; }
    TrSetting userScore { get; }

    /// <summary>
    /// CoreConfigurator calls this only when findSetting(USER_SCORE) returns null, and always
    /// before resetProgress.
    /// </summary>
    void defaultConfiguration();
    void resetProgress();
    void checkTarget();
    void checkStars();
    int getStarsCount();
    int getStarsCount(int score);
    double calculateProgress();
    int calculationProgressValue();
    float calculationPercentStep(ServiceConnectorDesigns sConnector);
    void addExtraValue();
    void incLimitation(int value);
    bool decLimitation();
    bool incValue(TypeTrSetting type, int value);
    bool incValue(IElement element);
    bool incValue(int color, TypeElement typeElement);
    bool incValue(int color, TypeElement typeElement, int value);
    bool decValue(TypeTrSetting type, int value);
    bool decValue(IElement element);
    bool decValue(int color, TypeElement typeElement);
    bool decValue(int color, TypeElement typeElement, int value);
    bool isRecipeColor(int color, TypeElement typeElement);
    TrSetting findSetting(TypeTrSetting type);
    TrSetting findSettingByArgs(int color, TypeElement type);
    ITarget Clone();
}
}
