/*
 * Turns a level description into a ready CoreLogic and CoreLoop. The global config must be loaded
 * first, because loadLevelConfig passes its element templates to the element factory and its
 * booster masks to the deletion service as they are. The build fills tiles, links and floors from
 * the text map, wires each service to the one field and target, registers the power-ups, places
 * the pieces, and summarises the board for the loop.
 */
using System;
using System.Collections.Generic;
using m3core.v3.api;
using m3core.v3.cmp;
using m3core.v3.impl;
using m3core.v3.impl.booster;
using m3core.v3.impl.power_up;
using m3core.v3.json;
using m3core.v3.service;
using m3core.v3.type;
using Newtonsoft.Json.Linq;

namespace m3core.v3.game {
/// <summary>
/// Builds a level's core. loadPointerToConfig reads a pointer ({"config": name}) to the global
/// config (element templates and booster masks; the score and combo tables come from
/// JSGConnectorDesigns); loadLevel or loadLevelConfig then builds core and loop.
/// </summary>
public class CoreConfigurator {
    /// <summary>
    /// Upper bound on colour draws for each random jewel in fillElements; after this many tries the
    /// last colour is kept, even if it still makes a match.
    /// </summary>
    private const int RANDOM_COLOR_TRIES = 20;

    private List<EProperty> elementTemplates;
    private List<BoosterMask> boosterMasks;
    /// <summary>
    /// Kept so that reload and setTutorialMode can reach the level data after loading.
    /// </summary>
    private LevelConfig levelConfig;

    public CoreLogic core { get; private set; }
    public CoreLoop loop { get; private set; }

    public void loadPointerToConfig(string path) {
        string configName = (string)JObject.Parse(LoaderLevelDataFromResource.LoadFromResource(path))["config"];
        JObject config = JObject.Parse(LoaderLevelDataFromResource.LoadFromResource(configName));
        elementTemplates = config["elements"].ToObject<List<EProperty>>();
        boosterMasks = new List<BoosterMask>();
        foreach (JSBooster booster in config["boosters"].ToObject<List<JSBooster>>()) {
            boosterMasks.Add(booster.convertToObject());
        }
    }

    public void loadLevel(int levelNumber) {
        loadLevelConfig(LoaderLevelDataFromResource.LoadLevel(levelNumber, 0), false);
    }

    public void setTutorialMode(bool isTutorial) {
        // This needs a loaded level, because it reads levelConfig and writes to core. A null
        // tutorialSteps is what reload reads as not a tutorial.
        core.tutorialSteps = isTutorial ? levelConfig.tutorial : null;
    }

    /// <summary>
    /// Builds the field, pieces and target of the level and wires the services; the same seed
    /// gives the same board and the same new pieces.
    /// </summary>
    public void loadLevelConfig(LevelConfig config, bool isTutorial) {
        levelConfig = config;
        // One generator serves the whole level, and each consumer draws from it in call order.
        // Adding or removing a draw, for example in fillElements, shifts what the shuffle and the
        // loop get.
        Random random = new Random(config.seed);
        // Static and set first, because goal checks such as TrSetting.isValidElement convert
        // colours through PaletteConfig.
        PaletteConfig.colors = config.colors;

        core = new CoreLogic();
        core.sConnectorDesigns = new JSGConnectorDesigns().generateConfig();
        core.sCreateElements = new ServiceCreateFieldElements(elementTemplates);
        ServiceColorize sColorize = new ServiceColorize(config.colors.Length, random);

        core.field = buildField(config);
        // This is the config's own target object, not a copy, so every load works on the same
        // object.
        core.target = config.target;
        if (core.target.findSetting(TypeTrSetting.USER_SCORE) == null) {
            core.target.defaultConfiguration();
        }
        core.target.resetProgress();

        core.sSearchMatches = new ServiceSearchMatches();
        core.sSearchMatches.field = core.field;

        core.sDeletionMatches = new ServiceDeletionMatches();
        core.sDeletionMatches.field = core.field;
        core.sDeletionMatches.target = core.target;
        core.sDeletionMatches.sConnectorDesigns = core.sConnectorDesigns;
        core.sDeletionMatches.boosters = boosterMasks;
        core.sDeletionMatches.sCreateElements = core.sCreateElements;
        core.sDeletionMatches.sIntellij = new ServiceIntellij();
        core.sDeletionMatches.sIntellij.sColorize = sColorize;

        core.sFillField = new ServiceFillField();
        core.sFillField.field = core.field;
        core.sFillField.sCreateElements = core.sCreateElements;
        core.sFillField.sColorize = sColorize;

        core.sShufflingField = new ServiceShufflingField();
        core.sShufflingField.field = core.field;
        core.sShufflingField.sSearchMatches = core.sSearchMatches;
        core.sShufflingField.random = random;

        core.powerUpManager = new PowerUpManager(core);
        new PowerUpRemoveOne(core.powerUpManager);
        new PowerUpLine(core.powerUpManager);
        new PowerUpArea3(core.powerUpManager);
        new PowerUpSwap(core.powerUpManager);
        new PowerUpShuffle(core.powerUpManager);

        // Pieces are placed only after all services are wired, and the loop is built only after
        // the pieces, because describe counts them.
        fillElements(config, sColorize);
        loop = new CoreLoop(core, describe(config), random);
        setTutorialMode(isTutorial);
    }

    /// <summary>
    /// Builds the level's core again from its first board, for a retry.
    /// </summary>
    public void reload() {
        loadLevelConfig(levelConfig, core.tutorialSteps != null);
    }

    private IField buildField(LevelConfig config) {
        // Each row is split into space-separated tokens. The width is the token count of the first
        // row.
        string[][] map = split(config.map);
        Field field = new Field(map.Length, map[0].Length);
        var configs = new List<TileConfig>();
        for (int i = 0; i < map.Length; i++) {
            for (int j = 0; j < map[i].Length; j++) {
                TileConfig tileConfig = config.tiles == null ? null : config.tiles.Find(t => t.position.i == i && t.position.j == j);
                if (tileConfig == null) {
                    tileConfig = new TileConfig();
                    tileConfig.position = new PVector2(i, j);
                }
                // Per-tile values win, and only unset ones fall back to the map ('#' hides the
                // tile) and to the level-wide links. The defaults are written into the config
                // objects taken from config.tiles, so on reload they are already set.
                if (tileConfig.typeTile == TypeTile.NO_TYPE) {
                    tileConfig.typeTile = map[i][j] == "#" ? TypeTile.HIDE : TypeTile.NORMAL;
                }
                if (tileConfig.links == null) {
                    tileConfig.links = config.links;
                }
                ((Tile)field.getTile(tileConfig.position)).setConfigType(tileConfig);
                configs.Add(tileConfig);
            }
        }
        // Portal entries last, so their exit's PORTAL_OUT link is not relinked afterwards.
        configs.Sort((a, b) => (a.portal == null ? 0 : 1) - (b.portal == null ? 0 : 1));
        foreach (TileConfig tileConfig in configs) {
            if (tileConfig.typeTile != TypeTile.HIDE) {
                field.getTile(tileConfig.position).setConfig(field, tileConfig);
            }
        }
        markInputTiles(field);

        // The floor grid is optional and is read in the map's shape. Each token is a layer count:
        // for example, the row '0 2 1' leaves the first cell bare and gives the second two layers
        // and the third one.
        string[][] floor = config.floor == null ? null : split(config.floor);
        for (int i = 0; floor != null && i < floor.Length; i++) {
            for (int j = 0; j < floor[i].Length; j++) {
                int layers = int.Parse(floor[i][j]);
                if (layers > 0) {
                    field.boxes[i, j].substrate = new Substrate();
                    field.boxes[i, j].substrate.numberLayer = layers;
                }
            }
        }
        return field;
    }

    /// <summary>
    /// A visible tile that no link feeds spawns new pieces.
    /// </summary>
    private void markInputTiles(IField field) {
        // Collects each tile that some other tile hands pieces to: the target of an enabled main
        // link, or the linkPortal of a portal link.
        var fed = new HashSet<ITile>();
        foreach (IBox box in field.boxes) {
            ITile tile = field.getTile(box);
            ITileLink<ITile> link = tile.findMainLink();
            if (tile.typeTile == TypeTile.HIDE) {
                continue;
            }
            if (link != null && link.enable) {
                fed.Add(link.tile);
            }
            link = tile.findPortalLink();
            if (link != null) {
                fed.Add(link.linkPortal);
            }
        }
        foreach (IBox box in field.boxes) {
            ITile tile = field.getTile(box);
            // Only NORMAL tiles can become INPUT. Example: in a column whose main links all point
            // down, each tile feeds the one below it, so only the top tile stays unfed and spawns
            // pieces.
            if (tile.typeTile == TypeTile.NORMAL && !fed.Contains(tile)) {
                tile.typeTile = TypeTile.INPUT;
            }
        }
    }

    /// <summary>
    /// Two passes: all fixed pieces go in first, so that the colour checks for the random jewels in
    /// the second pass can see them.
    /// </summary>
    private void fillElements(LevelConfig config, ServiceColorize sColorize) {
        string[][] map = split(config.map);
        for (int i = 0; i < map.Length; i++) {
            for (int j = 0; j < map[i].Length; j++) {
                ElementConfig elementConfig = parseElement(map[i][j], new PVector2(i, j));
                if (elementConfig != null) {
                    elementConfig.convertToElement(core.field.boxes[i, j], core.sCreateElements);
                }
            }
        }
        for (int i = 0; i < map.Length; i++) {
            for (int j = 0; j < map[i].Length; j++) {
                if (map[i][j] != ".") {
                    continue;
                }
                // Cells are filled row by row, so each check sees only the fixed pieces and the
                // random jewels placed before it.
                IElement element = core.sCreateElements.createElement(TypeElement.JEWEL, core.field.boxes[i, j]);
                for (int t = 0; t < RANDOM_COLOR_TRIES; t++) {
                    element.color = sColorize.nextColor();
                    // findMatches scans the whole field, so a match already present elsewhere
                    // makes every try fail, and the jewel then keeps its twentieth colour.
                    if (core.sSearchMatches.findMatches().Count == 0) {
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// The first character picks the kind and the rest is its argument. '#', '_' and '.' place
    /// nothing here; a '.' cell gets a random jewel later.
    /// </summary>
    private ElementConfig parseElement(string token, PVector2 position) {
        char kind = token[0];
        if (kind == '#' || kind == '_' || kind == '.') {
            return null;
        }
        ElementConfig config = new ElementConfig(position);
        // Every piece starts with one base property: STONE for 'S', JEWEL for every other kind.
        config.properties.Add(core.sCreateElements.createProperty(kind == 'S' ? TypeElement.STONE : TypeElement.JEWEL, 1));
        string rest = token.Substring(1);
        switch (kind) {
        case 'X':
            config.power = TypePower.BOOSTER_SUPER;
            return config;
        case 'S':
            // 'S3' gives a three-layer stone; a bare 'S' gives one layer.
            config.properties[0].numberLayer = rest.Length > 0 ? int.Parse(rest) : 1;
            return config;
        case 'L':
        case 'F':
            // 'L2' is a colour-2 jewel under a LOCKED layer, and 'F2' the same under FREEZE. The
            // number is required, since int.Parse of an empty string throws.
            config.color = int.Parse(rest);
            config.properties.Add(core.sCreateElements.createProperty(kind == 'L' ? TypeElement.LOCKED : TypeElement.FREEZE, 1));
            return config;
        }
        // Any other kind is a digit colour with an optional power suffix: '4h' is a colour-4
        // horizontal line booster and '4' a plain colour-4 jewel. An unknown suffix adds no power.
        config.color = kind - '0';
        switch (rest) {
        case "h": config.power = TypePower.BOOSTER_LINE_HOR; break;
        case "v": config.power = TypePower.BOOSTER_LINE_VER; break;
        case "b": config.power = TypePower.BOOSTER_BOMB_3x3; break;
        }
        return config;
    }

    private LevelDescription describe(LevelConfig config) {
        LevelDescription description = new LevelDescription();
        description.isStandoff = core.target.type == TypeTarget.STANDOFF;
        description.isHaveFireworks = true;
        foreach (IBox box in core.field.boxes) {
            ITile tile = core.field.getTile(box);
            if (tile.typeTile == TypeTile.HIDE) {
                continue;
            }
            description.numberTiles++;
            if (tile.findPortalLink() != null) {
                description.numberPortals++;
            }
            if (box.substrate != null && box.substrate.numberLayer > 0) {
                // Floors are bucketed by layer count into 1, 2, and 3 or more. A five-layer floor
                // lands in the third slot, since Math.Min(5, 3) - 1 = 2.
                description.numberSubstrate[Math.Min(box.substrate.numberLayer, 3) - 1]++;
            }
            if (box.element == null) {
                continue;
            }
            foreach (EProperty property in box.element.properties) {
                switch (property.typeElement) {
                case TypeElement.STONE: description.numberStone++; break;
                case TypeElement.LOCKED: description.numberLocked++; break;
                case TypeElement.STOPPER: description.numberStopper++; break;
                }
            }
            if (box.element.power != TypePower.NONE) {
                int count;
                // TryGetValue leaves count at 0 for a power not seen yet, so the first one stores
                // 1.
                description.numberPowers.TryGetValue(box.element.power, out count);
                description.numberPowers[box.element.power] = count + 1;
            }
        }
        return description;
    }

    private static string[][] split(List<string> rows) {
        var result = new string[rows.Count][];
        for (int i = 0; i < rows.Count; i++) {
            // RemoveEmptyEntries lets tokens be separated by several spaces: '1  0 2' gives three
            // tokens.
            result[i] = rows[i].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        }
        return result;
    }
}
}
