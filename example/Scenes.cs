// The editor's two scenes, built in code as the Unity player would load them: every object that the
// scripts' fields name, with its components, wired as the inspector would. Missing art is blank:
// textures and audio clips are named placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Entry c is collection c's type and title and goes with row c of TRINKET_NAMES, so both
    /// arrays must keep the same order and the same count of eight.
    /// </summary>
    static readonly string[] COLLECTION_TYPES = { "Witch's Possesions", "Candy", "Ghosts", "Jack-o-lanterns", "Eyeballs", "Monsters", "Vampire Teeth", "Zombies in Costumes" };
    /// <summary>
    /// Each row holds four space-separated names. Collection_Object uses them both as the trinket
    /// prefab names and as the names of the four collectable boxes in that collection's row.
    /// </summary>
    static readonly string[] TRINKET_NAMES =
    {
        "F_Witch_Hat F_Witch_Broom F_Witch_Cauldron F_Witch_Spellbook",
        "F_Candy_Pumpkin F_Candy_Sucker F_Candy_Corn F_Candy_Bar",
        "F_Ghost_Sheet F_Ghost_Chains F_Ghost_Lantern F_Ghost_Bride",
        "F_Jack_Grin F_Jack_Scowl F_Jack_Wink F_Jack_Fangs",
        "F_Eyeball F_Eyeball_Red F_Eyeball_Stalk F_Eyeball_Jar",
        "F_Monster_Frank F_Monster_Wolf F_Monster_Mummy F_Monster_Blob",
        "F_Teeth_Fangs F_Teeth_Dentures F_Teeth_Goblet F_Teeth_Cape",
        "F_Zombie_Pirate F_Zombie_Clown F_Zombie_Cowboy F_Zombie_Ballerina",
    };
    /// <summary>
    /// For the trinkets listed here, the Renderer sits on a child with the given name. Every other
    /// trinket gets its Renderer on the trinket object itself.
    /// </summary>
    static readonly Dictionary<string, string> ART_CHILDREN = new Dictionary<string, string>
    {
        { "F_Witch_Hat", "witch_hat_art" }, { "F_Candy_Pumpkin", "candy_pumpkin_art" }, { "F_Eyeball", "eye_art" },
    };
    /// <summary>
    /// The collections manager starts at MIN_COLLECTIONS_Y and is given MAX_COLLECTIONS_Y as its
    /// MAX_Y. Collection_Object clamps each BEST_VISIBILITY_POS_Y into the same range.
    /// </summary>
    const float MIN_COLLECTIONS_Y = 0.8515975f, MAX_COLLECTIONS_Y = 5.25f;

    public static void Build(string scene_name)
    {
        // Both scenes set the screen to 800 by 1280 pixels before building. Look uses this size to
        // decide which pixels are on screen, and the resize lists below are tied to the same size.
        Screen.width = 800;
        Screen.height = 1280;
        // Any other scene name only logs a warning, so nothing is built and the scene stays empty.
        if (scene_name == "Loading") Build_Loading();
        else if (scene_name == "Main") Build_Main();
        else Debug.LogWarning("no scene named " + scene_name);
    }

    static void Build_Loading()
    {
        // The loading camera has no tilt and looks straight along +z at the Loading object 10
        // units ahead.
        Camera_Object(V(0, 0, -10), 0);
        Loading loading = Obj("Loading", null, V(0, 0, 0)).AddComponent<Loading>();
        // The loading text starts blank and is left for the Loading script to fill.
        loading.TEXT_LOADING = Text("loading_text", loading.transform, V(0, 0, 0), "");
    }

    // The camera looks down at the machine; the menus face it, 3 units in front, one panel beside the other.
    static void Build_Main()
    {
        // Camera_Object pitches the camera 40 degrees down about x.
        GameObject camera = Camera_Object(V(0, 5.142f, -6.628f), 40);
        Spawner spawner = camera.AddComponent<Spawner>();
        Menus menus = camera.AddComponent<Menus>();
        // The offset from the camera, (0, -1.928, 2.298), has length 3 and drops 40 degrees, the
        // camera's pitch. Copying the camera's rotation then turns the panels square to the view.
        Transform trans_menus = Obj("menus", null, V(0, 3.214f, -4.33f)).transform;
        trans_menus.rotation = camera.transform.rotation;
        Transform game_panel = Obj("game_panel", trans_menus, V(0, 0, 0)).transform;
        Transform welcome_panel = Obj("welcome_panel", trans_menus, V(-5, 0, 0)).transform;
        Transform collections_panel = Obj("collections_panel", trans_menus, V(5, 0, 0)).transform;
        // The panels sit at local x 0, -5, 5 and -15. Because the tilt is only about x, local x
        // equals world x, which is how Look maps the menus' x back to a panel name.
        Transform quit_panel = Obj("quit_panel", trans_menus, V(-15, 0, 0)).transform;

        //--------------- Machine ---------------//
        Texture[] coin_textures = "coin_gold coin_blue coin_red coin_teal coin_silver coin_giant coin_xp_15 coin_xp_30 coin_xp_50".Split(' ').Select(Tex).ToArray();
        GameObject gold_coin = Coin_Prefab("gold_coin", coin_textures[0]);
        GameObject gold_coin_w_box = Coin_Prefab("gold_coin_w_box", coin_textures[0]);
        // The Renderer is added so that machine.renderer is non-null when it is handed to the
        // Spawner below.
        Machine machine = Obj("machine", null, V(0, 0, 0), typeof(Renderer)).AddComponent<Machine>();
        machine.TRANS_COIN_SPAWN = Obj("coin_spawn", machine.transform, V(-0.78f, 0.16f, -1.9f)).transform;
        // The spawn point is turned 90 degrees about x, unlike every other object, whose rotation
        // Obj leaves at identity.
        machine.TRANS_COIN_SPAWN.rotation = Quaternion.Euler(90, 0, 0);
        GameObject plow = Box("plow", null, V(0, 0.2f, 1), V(2.6f, 0.4f, 0.3f));
        plow.AddComponent<Rigidbody>();
        plow.AddComponent<Plow>();
        // This object has a collider but no Renderer. Together with the plow, it forms sGame's
        // drop locations.
        GameObject floor_button = Obj("floor_Button_DNR", null, V(0, 1, 1.15f), typeof(Collider));
        floor_button.transform.localScale = V(2.6f, 2, 1.1f);
        Transform hole_fillers = Obj("hole_fillers", machine.transform, V(0, 0, 1.2f)).transform;
        Box("tombstone_wall_left", hole_fillers, V(-0.9f, 0.25f, 0), V(0.7f, 0.5f, 0.1f));
        Box("tombstone_wall_right", hole_fillers, V(0.9f, 0.25f, 0), V(0.7f, 0.5f, 0.1f));
        // The two tombstone walls are built under one parent, then hidden with it. sGame gets the
        // parent as TRANS_HOLE_FILLERS.
        hole_fillers.gameObject.SetActiveRecursively(false);
        // Host.Fall finds this object by its CoinLandingTrigger component when the trigger word is
        // "landing".
        Box("coin_landing_trigger", null, V(0, 0.1f, 0.9f), V(2.6f, 0.2f, 1.2f)).AddComponent<CoinLandingTrigger>();
        // The lazy_eyeball object, carrying Eyball, is a child of the monster object, and both
        // have Renderers.
        Obj("lazy_eyeball", Obj("monster", null, V(-1.4f, 0.6f, 1.4f), typeof(Renderer)).transform, V(0, 0, 0), typeof(Renderer)).AddComponent<Eyball>();
        spawner.S_MACHINE = machine;
        spawner.PREFAB_GOLD_COIN = gold_coin;
        spawner.PREFAB_GOLD_COIN_W_BOX = gold_coin_w_box;
        spawner.A_COIN_TEXTURES = coin_textures;
        spawner.MAT_SPECIAL_COIN = new Material { name = "special_coin" };
        spawner.TRANS_GIANT_COIN_SPAWN = Obj("giant_coin_spawn", machine.transform, V(0, 1.2f, 0.9f)).transform;
        spawner.TRANS_MACHINE = machine.transform;
        spawner.RENDERER_MACHINE = machine.renderer;
        spawner.RENDERER_PLOW = plow.renderer;

        //--------------- Game panel ---------------//
        menus.OBJ_AD_SPACE = Box("ad_space", game_panel, V(0, 2.25f, 0), V(2.9f, 0.45f, 0.05f));
        // This is read only after Box has added the Renderer, so the ad space object must be built
        // first.
        menus.MAT_AD_MATERIAL = menus.OBJ_AD_SPACE.renderer.material;
        menus.AD_TEXTURES = "ad_coin_dozer ad_cookie_dozer ad_coin_dozer_seasons ad_prize_claw".Split(' ').Select(Tex).ToArray();
        // The cheat button gets no components, so it has no collider or text and Look never lists
        // it.
        menus.CHEAT_BUTTON = Obj("cheat_button", game_panel, V(0, 0, 0));
        // A label given to Box puts a TextMesh on the button object itself, so Look prints the
        // button with its label at one point.
        menus.OBJ_B_PRIZES = Box("prizes_button", game_panel, V(1.2f, 1.85f, 0), V(0.55f, 0.3f, 0.05f), "Prizes");
        menus.OBJ_B_FREE_COINS = Box("free_coins_button", game_panel, V(-1.15f, -2.25f, 0), V(0.7f, 0.3f, 0.05f), "Free Coins");
        menus.OBJ_B_IAP_OPEN_SHOP = Box("shop_button", game_panel, V(1.15f, -2.25f, 0), V(0.7f, 0.3f, 0.05f), "Shop");
        menus.OBJ_B_IAP_BACK = Box("shop_back_button", game_panel, V(0, -2.25f, 0), V(0.6f, 0.3f, 0.05f), "Back");
        menus.OBJ_B_IAP_GET_50_COINS = Box("50_coins_button", game_panel, V(-1.05f, -1.9f, 0), V(0.6f, 0.25f, 0.05f), "50 Coins");
        menus.OBJ_B_IAP_GET_300_COINS = Box("300_coins_button", game_panel, V(-0.35f, -1.9f, 0), V(0.6f, 0.25f, 0.05f), "300 Coins");
        menus.OBJ_B_IAP_GET_750_COINS = Box("750_coins_button", game_panel, V(0.35f, -1.9f, 0), V(0.6f, 0.25f, 0.05f), "750 Coins");
        menus.OBJ_B_IAP_GET_2000_COINS = Box("2000_coins_button", game_panel, V(1.05f, -1.9f, 0), V(0.6f, 0.25f, 0.05f), "2000 Coins");
        menus.TRANS_CAMERA = camera.transform;
        menus.TRANS_MENUS = trans_menus;
        menus.RENDERER_GARGOYLE_1 = Obj("gargoyle_1", machine.transform, V(-1.5f, 0.5f, 1.5f), typeof(Renderer)).renderer;
        menus.RENDERER_GARGOYLE_2 = Obj("gargoyle_2", machine.transform, V(1.5f, 0.5f, 1.5f), typeof(Renderer)).renderer;

        sGame game = Obj("sGame", null, V(0, 0, 0)).AddComponent<sGame>();
        // The sparkle is parented to the shop button and so moves with it.
        game.FX_COIN_SHOP_SPARKLE = Obj("shop_sparkle", menus.OBJ_B_IAP_OPEN_SHOP.transform, V(0, 0, 0), typeof(ParticleEmitter)).particleEmitter;
        game.TRANS_COIN_SPAWNER = machine.TRANS_COIN_SPAWN;
        game.PREFAB_GOLD_COIN = gold_coin;
        game.PREFAB_GOLD_COIN_W_BOX = gold_coin_w_box;
        game.OBJ_DOT_ARROWS_PARENT = Obj("dot_arrows", game_panel, V(0, -1.55f, 0));
        Text("dot_arrow_left", game.OBJ_DOT_ARROWS_PARENT.transform, V(-0.85f, 0, 0), "-->");
        Text("dot_arrow_right", game.OBJ_DOT_ARROWS_PARENT.transform, V(0.85f, 0, 0), "<--");
        // Both arrow groups are built with their texts and then hidden together with
        // SetActiveRecursively(false).
        game.OBJ_DOT_ARROWS_PARENT.SetActiveRecursively(false);
        game.OBJ_NO_COINS_ARROWS_PARENT = Obj("no_coins_arrows", game_panel, V(0.4f, -2.25f, 0));
        Text("no_coins_arrow", game.OBJ_NO_COINS_ARROWS_PARENT.transform, V(0, 0, 0), "Get more Coins -->");
        game.OBJ_NO_COINS_ARROWS_PARENT.SetActiveRecursively(false);
        game.OBJ_FLOOR_BUTTON = floor_button;
        game.OBJ_PLOW = plow;
        // The floor button comes first and the plow second, the same objects as in
        // OBJ_FLOOR_BUTTON and OBJ_PLOW.
        game.COIN_DROP_LOCATION_OBJECTS = new[] { floor_button, plow };
        game.OBJ_T_TAP_HERE = Text("tap_here", game_panel, V(0, 1.1f, 0), "Tap up here to drop a Coin").gameObject;
        // Four dots sit 0.3 apart at x -0.45, -0.15, 0.15 and 0.45, named coin_dot_1 to
        // coin_dot_4.
        game.A_COIN_DOT_RENDERERS = Enumerable.Range(0, 4).Select(i => Obj("coin_dot_" + (i + 1), game_panel, V(-0.45f + 0.3f * i, -1.55f, 0), typeof(Renderer)).renderer).ToArray();
        game.TEXT_REGEN_TIMER = Text("regen_timer", game_panel, V(-0.6f, 1.85f, 0), "");
        game.TRANS_HOLE_FILLERS = hole_fillers;

        // The pan carries both Pan_Player and TutorialPopup. Host.Fall finds it for "pan" through
        // Pan_Player.
        GameObject pan = Box("pan", null, V(0, -0.1f, -2.6f), V(2.8f, 0.3f, 0.4f));
        Pan_Player pan_player = pan.AddComponent<Pan_Player>();
        TutorialPopup tutorial = pan.AddComponent<TutorialPopup>();
        game.S_TUTORIAL_POPUP = tutorial;
        pan_player.TEXT_TOTAL_COINS = Text("total_coins", game_panel, V(-1.2f, 1.85f, 0), "");
        // Only the total coins text is scaled down to 0.1. Every other text keeps scale 1.
        pan_player.TEXT_TOTAL_COINS.transform.localScale = V(0.1f, 0.1f, 0.1f);
        pan_player.TEXT_COIN_INCOME_POPUP = Text("coin_income_popup", game_panel, V(-1.2f, 1.6f, 0), "");
        pan_player.EMITTER_PLUS_COIN_FX = Obj("plus_coin_fx", game_panel, V(-1.2f, 1.6f, 0), typeof(Renderer), typeof(ParticleEmitter)).particleEmitter;
        Transform messages = Obj("messages", game_panel, V(0, 0.6f, -0.1f)).transform;
        // Message i gets the name bonus_message_(i+1), so the six names run 1 to 6. All of them,
        // like the messages below, start at local y -50 (the prize message at -30), far below the
        // panel and off the screen.
        pan_player.TRANS_BONUS_MESSAGES = "Coin!|Double Coin!|Triple Coin!|Quadruple Coin!|Quintuple Coin!|Sextuple Coin!".Split('|')
            .Select((text, i) => Text("bonus_message_" + (i + 1), messages, V(0, -50, 0), text).transform).ToArray();
        pan_player.TRANS_PRIZE_MESSAGE = Text("prize_message", messages, V(0, -30, 0), "Prize!").transform;
        pan_player.TRANS_BLUE_COIN_MESSAGE = Text("blue_coin_message", messages, V(0, -50, 0), "Coin Shower!").transform;
        pan_player.TRANS_RED_COIN_MESSAGE = Text("red_coin_message", messages, V(0, -50, 0), "Giant Coin!").transform;
        pan_player.TRANS_SILVER_COIN_MESSAGE = Text("silver_coin_message", messages, V(0, -50, 0), "Bonus Coins!").transform;
        pan_player.TRANS_TEAL_COIN_MESSAGE = Text("teal_coin_message", messages, V(0, -50, 0), "Tombstone Walls!").transform;
        pan_player.TRANS_BONUS_XP_MESSAGE = Text("bonus_xp_message", messages, V(0, -50, 0), "Bonus XP!").transform;
        pan_player.EMMITER_PRIZE_MESSAGE = Obj("prize_message_fx", messages, V(0, 0, 0), typeof(ParticleEmitter)).particleEmitter;
        // Prompt builds each prompt hidden, with its circle, arrow and message.
        tutorial.S_PROMPT_TRY_TAPPING = Prompt("prompt_try_tapping", game_panel, V(0, 1, -0.2f), "Try tapping here!");
        tutorial.S_PROMPT_DOUBLE_TRIPLE = Prompt("prompt_double_triple", game_panel, V(0, 0.2f, -0.2f), "Coins falling in one after another give Double and Triple Coin bonuses!");
        tutorial.S_PROMPT_COIN_ATTACK = Prompt("prompt_coin_attack", game_panel, V(0, 0.2f, -0.2f), "Coin Attack!");

        // Host.Fall finds the gutter for "gutter" through its Pan_Carnie component.
        Pan_Carnie gutter = Box("gutter", null, V(-1.5f, -0.1f, -0.6f), V(0.2f, 0.3f, 4)).AddComponent<Pan_Carnie>();
        gutter.OBJ_GUTTER_COIN_MESSAGE = Text("gutter_coin_message", game_panel, V(0, 0.3f, -0.1f), "A Special Coin fell off the side!").gameObject;
        gutter.OBJ_GUTTER_PRIZE_MESSAGE = Text("gutter_prize_message", game_panel, V(0, 0.3f, -0.1f), "A Prize fell off the side!").gameObject;
        // Both gutter messages start inactive.
        gutter.OBJ_GUTTER_COIN_MESSAGE.active = gutter.OBJ_GUTTER_PRIZE_MESSAGE.active = false;

        InAppPurchasing purchasing = Obj("InAppPurchasing", null, V(0, 0, 0)).AddComponent<InAppPurchasing>();
        purchasing.TEXT_COMMUNICATING = Text("communicating", game_panel, V(0, 0, -0.1f), "");
        purchasing.OBJ_T_COMMUNICATING = purchasing.TEXT_COMMUNICATING.gameObject;
        purchasing.TEXT_BOUGHT_COINS_MESSAGE = Text("bought_coins_message", game_panel, V(0, 1.35f, -0.1f), "");
        purchasing.OBJ_T_BOUGHT_COINS_MESSAGE = purchasing.TEXT_BOUGHT_COINS_MESSAGE.gameObject;
        // The communicating text and the bought coins text both start inactive.
        purchasing.OBJ_T_COMMUNICATING.active = purchasing.OBJ_T_BOUGHT_COINS_MESSAGE.active = false;

        //--------------- Welcome panel ---------------//
        WelcomeScreen welcome = Box("welcome_screen", welcome_panel, V(0, 0, 0.5f), V(3.125f, 5, 0.05f)).AddComponent<WelcomeScreen>();
        Text("welcome_title", welcome_panel, V(0, 1.9f, 0), "Welcome Back!");
        welcome.TEXT_COINS_GAINED = Text("coins_gained", welcome_panel, V(0, 1.3f, 0), "");
        Text("offline_rate_label", welcome_panel, V(-0.5f, 0.6f, 0), "Offline, 1 Coin every");
        welcome.TEXT_OFFLINE_RATE = Text("offline_rate", welcome_panel, V(0.9f, 0.6f, 0), "");
        Text("online_rate_label", welcome_panel, V(-0.5f, 0.3f, 0), "Online, 1 Coin every");
        welcome.TEXT_ONLINE_RATE = Text("online_rate", welcome_panel, V(0.9f, 0.3f, 0), "");
        welcome.TEXT_COIN_INCOME_RULES_2 = Text("regen_limit", welcome_panel, V(0, 0, 0), "");
        welcome.OBJ_B_WHY = Box("why_button", welcome_panel, V(1.1f, -0.4f, 0), V(0.5f, 0.25f, 0.05f));
        // On this panel the labels are separate text objects placed 0.05 in front of their
        // unlabelled button boxes. The script gets the label renderers and the boxes as separate
        // fields.
        welcome.RENDERER_T_WHY = Text("why_label", welcome_panel, V(1.1f, -0.4f, -0.05f), "Why?").renderer;
        welcome.OBJ_B_CONTINUE = Box("continue_button", welcome_panel, V(0, -1.2f, 0), V(1.4f, 0.35f, 0.05f));
        welcome.RENDERER_T_CONTINUE = Text("continue_label", welcome_panel, V(0, -1.2f, -0.05f), "Continue").renderer;
        welcome.OBJ_B_GET_FULL_VERSION = Box("full_version_button", welcome_panel, V(0, -1.9f, 0), V(1.8f, 0.35f, 0.05f));
        welcome.RENDERER_T_GET_FULL_VERSION = Text("full_version_label", welcome_panel, V(0, -1.9f, -0.05f), "Get Full Version").renderer;
        welcome.S_PROMPT_WHY = Prompt("prompt_why", welcome_panel, V(0, -0.8f, -0.2f), "Coins regenerate while you are away, up to the Regeneration Limit.");

        //--------------- Collections panel ---------------//
        Box("collections_background", collections_panel, V(0, 0, 0.6f), V(3.125f, 5, 0.05f));
        // The manager starts at y MIN_COLLECTIONS_Y. Each collection hangs under it 0.95 lower
        // than the one before.
        CollectionsManager collections = Obj("collections_manager", collections_panel, V(0, MIN_COLLECTIONS_Y, 0.2f)).AddComponent<CollectionsManager>();
        collections.MAX_Y = MAX_COLLECTIONS_Y;
        collections.RENDERER_COLLECTIONS_TOP = Box("collections_top", collections_panel, V(0, 2.2f, -0.2f), V(3.125f, 0.6f, 0.05f)).renderer;
        collections.RENDERER_COLLECTIONS_TOP_TITLE_1 = Text("collections_title_1", collections_panel, V(0.2f, 2.3f, -0.3f), "Prize").renderer;
        collections.RENDERER_COLLECTIONS_TOP_TITLE_2 = Text("collections_title_2", collections_panel, V(0.2f, 2.1f, -0.3f), "Collections").renderer;
        menus.OBJ_B_BACK_TO_GAME = Box("collections_back_button", collections_panel, V(-1.2f, 2.2f, -0.3f), V(0.5f, 0.35f, 0.05f), "Back");
        // One back button is shared: Menus gets the object and CollectionsManager gets its
        // renderer.
        collections.RENDERER_COLLECTIONS_TOP_BACK = menus.OBJ_B_BACK_TO_GAME.renderer;
        collections.RENDERER_COLLECTIONS_TOP_BACK_ARROW = Obj("collections_back_arrow", collections_panel, V(-1.4f, 2.2f, -0.35f), typeof(Renderer)).renderer;
        Transform selected_area = Obj("selected_area", collections_panel, V(0, -1.75f, -0.2f)).transform;
        collections.OBJ_SELECTED_BACKGROUND = Box("selected_background", selected_area, V(0, 0, 0.05f), V(3.125f, 1.5f, 0.05f));
        collections.TRANS_SELECTED_SPAWN_POINT = Obj("selected_spawn_point", selected_area, V(-1.1f, 0, -0.2f)).transform;
        collections.OBJ_B_SELL = Box("sell_button", selected_area, V(1.1f, -0.4f, -0.1f), V(0.6f, 0.3f, 0.05f), "Sell");
        collections.OBJ_LINE_1_COLLECTION_BONUS = Text("collection_bonus_line", selected_area, V(0.2f, 0.5f, -0.1f), "Collection Bonus:").gameObject;
        collections.TEXT_LINE_2_BONUS_MESSAGE = Text("bonus_message_line", selected_area, V(0.2f, 0.2f, -0.1f), "");
        collections.TEXT_LINE_3_TRADE_MESSAGE = Text("trade_message_line", selected_area, V(0.2f, -0.1f, -0.1f), "");
        collections.OBJ_T_SELLING_WILL_LOCK = Text("selling_will_lock", selected_area, V(-0.3f, -0.45f, -0.1f), "Selling this Prize will lock its Collection Bonus!").gameObject;
        // The sell button, the bonus line and the lock warning all start inactive.
        collections.OBJ_B_SELL.active = collections.OBJ_LINE_1_COLLECTION_BONUS.active = collections.OBJ_T_SELLING_WILL_LOCK.active = false;
        // The selection box starts at y -100, off the screen.
        collections.TRANS_SELECTION_BOX = Obj("selection_box", collections_panel, V(0, -100, 0), typeof(Renderer)).transform;
        collections.TRANS_SELECTED_LOCK_BOX = Obj("selected_lock_box", collections_panel, V(0, 0, 0), typeof(Renderer)).transform;
        collections.TRANS_SELECTED_LOCK_BOX.gameObject.active = false;
        collections.TEXTURE_LOCK_AND_TIERS = "lock tier_1 tier_2 tier_3 tier_4 tier_5 tier_6".Split(' ').Select(Tex).ToArray();
        collections.PREFAB_FX_NEW_TRINKET_SPARKLE = Obj("fx_new_trinket_sparkle", null, V(0, 0, 0), typeof(ParticleEmitter));
        // Like the coin and trinket prefabs, the sparkle is passed to Engine.Make_Prefab after it
        // is built.
        Engine.Make_Prefab(collections.PREFAB_FX_NEW_TRINKET_SPARKLE);
        collections.EMITTER_SPARKLE = Obj("unlock_sparkle", collections_panel, V(0, 0, -0.4f), typeof(ParticleEmitter)).particleEmitter;
        collections.EMITTER_PRIZES_FX = Obj("prizes_fx", menus.OBJ_B_PRIZES.transform, V(0, 0, 0), typeof(ParticleEmitter)).particleEmitter;
        collections.OBJ_REWARD_UNLOCKED = Obj("reward_unlocked", collections_panel, V(0, 0.3f, -0.4f), typeof(Renderer));
        collections.OBJ_UNLOCKED_TEXT_BACKGROUND = Obj("unlocked_text_background", collections.OBJ_REWARD_UNLOCKED.transform, V(0, 0, 0), typeof(Renderer));
        collections.TEXT_UNLOCKED = Text("unlocked_text", collections.OBJ_UNLOCKED_TEXT_BACKGROUND.transform, V(0, 0, -0.05f), "");
        collections.OBJ_REWARD_UNLOCKED.SetActiveRecursively(false);
        // Three trinket spawn points sit under the machine at x -0.5, 0 and 0.5.
        collections.TRANS_TRINKET_SPAWNS = Enumerable.Range(0, 3).Select(i => Obj("trinket_spawn_" + i, machine.transform, V(-0.5f + 0.5f * i, 0.8f, 1)).transform).ToArray();
        // One Collection is built per entry of COLLECTION_TYPES, with c as its index into
        // TRINKET_NAMES.
        collections.A_COLLECTION_SCRIPTS = COLLECTION_TYPES.Select((type, c) => Collection_Object(type, c, collections.transform)).ToArray();

        //--------------- Quit panel ---------------//
        menus.QUIT_SCREEN = quit_panel;
        Box("quit_background", quit_panel, V(0, 0, 0.5f), V(3.125f, 5, 0.05f));
        Text("quit_question", quit_panel, V(0, 0.5f, 0), "Are you sure you want to quit?");
        menus.OBJ_B_QUIT_YES = Box("quit_yes_button", quit_panel, V(-0.7f, -0.3f, 0), V(0.8f, 0.4f, 0.05f), "Yes");
        menus.OBJ_B_QUIT_NO = Box("quit_no_button", quit_panel, V(0.7f, -0.3f, 0), V(0.8f, 0.4f, 0.05f), "No");

        //--------------- Managers ---------------//
        Obj("TimeScript", null, V(0, 0, 0)).AddComponent<TimeScript>();
        Obj("Progression", null, V(0, 0, 0)).AddComponent<Progression>();
        Obj("CrossPromoManager", null, V(0, 0, 0)).AddComponent<CrossPromo>();
        var clips = new Dictionary<string, AudioClip>();
        // Clips are cached by name, so a name used in two lists gets the same AudioClip.
        // coin_side_drop is in both the collision and the menu list and is one clip.
        AudioClip[] Clips(string names) { return names.Split(' ').Select(name => clips.TryGetValue(name, out AudioClip clip) ? clip : clips[name] = new AudioClip { name = name }).ToArray(); }
        Sound sound = Obj("Sound", null, V(0, 0, 0), typeof(AudioSource)).AddComponent<Sound>();
        sound.A_COLLISION_SFX = Clips("new_coin_landing_a new_coin_landing_b new_coin_landing_c giant_coin_landing many_coins_clanging new_coin coin_side_drop");
        sound.A_CHARACTER_SFX = Clips("giant_coin_falling create_special_coin barriers coin_regenerating gutter_prize prize_recieved new_prize_appears");
        sound.A_MENU_SFX = Clips("sell cant_sell collection_unlocked collection_relocked max_coins_placed coin_side_drop");
        sound.A_HALLOWEEN_SFX = Clips("thunder wolf_howl ghostly_moan");
        AndroidResizeManager resize_manager = Obj("AndroidResizeManager", null, V(0, 0, 0)).AddComponent<AndroidResizeManager>();
        // The lists are private fields, so Set writes them through reflection. Each list holds one
        // AndroidResize targeting the ad space: the first moves it and, 0.5 seconds later, scales
        // it; the second moves it to y 50.
        Set(resize_manager, "m_resize_list", new[] { Resize("resize_800x1280", menus.OBJ_AD_SPACE, (ChangeType.LocalPosition, V(0, 2.28f, 0), 0), (ChangeType.LocalScale, V(3, 0.42f, 0.05f), 0.5f)) });
        Set(resize_manager, "m_resize_list_bought_ads", new[] { Resize("resize_800x1280_bought_ads", menus.OBJ_AD_SPACE, (ChangeType.LocalPosition, V(0, 50, 0), 0)) });
    }

    static Collection Collection_Object(string type, int index, Transform manager)
    {
        // Collection index i sits at local y 1 - 0.95i under the manager: index 0 at 1, index 7 at
        // -5.65.
        Vector3 position = V(0, 1 - 0.95f * index, 0);
        Collection collection = Obj("collection_" + index, manager, position).AddComponent<Collection>();
        collection.COLLECTION_TYPE = type;
        collection.TRINKET_VALUE = 10;
        // For example, index 0 gives -0.1 and index 1 gives 0.85, both raised to 0.8515975; index
        // 2 gives 1.8; index 7 gives 6.55, lowered to 5.25.
        collection.BEST_VISIBILITY_POS_Y = Mathf.Clamp(0.95f * index - 0.1f, MIN_COLLECTIONS_Y, MAX_COLLECTIONS_Y);
        Text("collection_title_" + index, collection.transform, V(-0.2f, 0.3f, 0), type);
        string[] names = TRINKET_NAMES[index].Split(' ');
        collection.A_TRINKET_PREFABS = names.Select(Trinket_Prefab).ToArray();
        // The four boxes sit 0.6 apart at x -1.2, -0.6, 0 and 0.6, each taking its trinket's name.
        collection.A_COLLECTABLE_OBJECTS = names.Select((name, m) => Box(name, collection.transform, V(-1.2f + 0.6f * m, 0, 0), V(0.4f, 0.4f, 0.05f))).ToArray();
        foreach (GameObject collectable in collection.A_COLLECTABLE_OBJECTS) collectable.tag = "Trinket";
        // The index and m are concatenated without a separator: collection 1, slot 2 gives
        // collectable_count_12.
        collection.A_COLLECTABLES_TEXT = names.Select((name, m) => Text("collectable_count_" + index + m, collection.transform, V(-1.2f + 0.6f * m, -0.3f, 0), "")).ToArray();
        // The lock is a child of the manager, not of the collection, placed 1.25 to the right of
        // the collection's position.
        collection.OBJ_LOCK = Box("lock_" + index, manager, position + V(1.25f, 0, 0), V(0.35f, 0.35f, 0.05f));
        collection.OBJ_LOCK.tag = "Lock_Icon";
        return collection;
    }

    /// <summary>
    /// Each change tuple becomes one AndroidResizeChange component on the resize object, in
    /// argument order. The single item holds them all and points at the target.
    /// </summary>
    static AndroidResize Resize(string name, GameObject target, params (ChangeType type, Vector3 values, float delay)[] changes)
    {
        AndroidResize resize = Obj(name, null, V(0, 0, 0)).AddComponent<AndroidResize>();
        AndroidResizeItem item = resize.gameObject.AddComponent<AndroidResizeItem>();
        // The aspect ratio is the 800 by 1280 value, matching the screen size Build sets.
        Set(resize, "m_aspect_ratio", AndroidAspectRatio.Xoom_800x1280);
        Set(resize, "m_resize_item_list", new[] { item });
        Set(item, "m_game_object", target);
        Set(item, "m_change_list", changes.Select(change =>
        {
            AndroidResizeChange resize_change = resize.gameObject.AddComponent<AndroidResizeChange>();
            Set(resize_change, "m_change_type", change.type);
            Set(resize_change, "m_change_values", change.values);
            Set(resize_change, "m_start_later_seconds", change.delay);
            return resize_change;
        }).ToArray());
        return resize;
    }

    static GameObject Camera_Object(Vector3 position, float angle_down)
    {
        GameObject camera = Obj("Main Camera", null, position);
        camera.transform.rotation = Quaternion.Euler(angle_down, 0, 0);
        // Both scenes get orthographicSize 2.5 through this helper.
        camera.AddComponent<Camera>().orthographicSize = 2.5f;
        return camera;
    }

    static GameObject Coin_Prefab(string name, Texture texture)
    {
        // The coin prefab has every component its Coin script is wired to, and Coin is added last
        // so its fields can point at them.
        GameObject coin_object = Obj(name, null, V(0, 0, 0), typeof(Rigidbody), typeof(Collider), typeof(Renderer), typeof(ParticleEmitter));
        coin_object.transform.localScale = V(0.28f, 0.28f, 0.05f);
        // The texture goes onto the material from the renderer added just above.
        coin_object.renderer.material.mainTexture = texture;
        Coin coin = coin_object.AddComponent<Coin>();
        coin.EMITTER_FX = coin_object.particleEmitter;
        coin.COLLIDER = coin_object.collider;
        Engine.Make_Prefab(coin_object);
        return coin_object;
    }

    static GameObject Trinket_Prefab(string name)
    {
        // The trinket prefab gets the same tag that Collection_Object gives the collectable boxes.
        GameObject trinket = Obj(name, null, V(0, 0, 0), typeof(Rigidbody), typeof(Collider));
        trinket.tag = "Trinket";
        trinket.transform.localScale = V(0.3f, 0.3f, 0.3f);
        // The art child sits at the trinket's origin. If a child is made, the trinket itself has
        // no Renderer.
        if (ART_CHILDREN.TryGetValue(name, out string art)) Obj(art, trinket.transform, V(0, 0, 0), typeof(Renderer));
        else trinket.AddComponent<Renderer>();
        Engine.Make_Prefab(trinket);
        return trinket;
    }

    static ArrowPrompt Prompt(string name, Transform parent, Vector3 local_position, string message)
    {
        ArrowPrompt prompt = Obj(name, parent, local_position).AddComponent<ArrowPrompt>();
        prompt.OBJ_CIRCLE = Obj("circle", prompt.transform, V(0, 0, 0.05f), typeof(Renderer));
        // The arrow hangs 0.2 below a pivot that sits 0.3 below the prompt's centre.
        prompt.OBJ_ARROW = Obj("arrow", Obj("arrow_pivot", prompt.transform, V(0, -0.3f, 0)).transform, V(0, -0.2f, 0), typeof(Renderer));
        prompt.TEXT_MESSAGE = Text("prompt_message", prompt.transform, V(0, 0, 0), message);
        // Every prompt is returned hidden, including all its children.
        prompt.gameObject.SetActiveRecursively(false);
        return prompt;
    }

    static GameObject Obj(string name, Transform parent, Vector3 local_position, params Type[] components)
    {
        var game_object = new GameObject(name);
        // The parent is set before the local values, so they are relative to the parent. With no
        // parent, they are world values.
        if (parent) game_object.transform.parent = parent;
        game_object.transform.localPosition = local_position;
        // Rotation and scale are reset on every object. The callers that need a tilt or a size set
        // it after Obj returns.
        game_object.transform.localRotation = Quaternion.identity;
        game_object.transform.localScale = V(1, 1, 1);
        // Components are added in the order given, after the transform is placed.
        foreach (Type type in components) game_object.AddComponent(type);
        return game_object;
    }

    // A button or a panel: a box collider of that size with a Renderer, and its label if it has one.
    static GameObject Box(string name, Transform parent, Vector3 local_position, Vector3 size, string label = null)
    {
        GameObject box = Obj(name, parent, local_position, typeof(Renderer), typeof(Collider));
        // The given size replaces the scale of 1 from Obj, so any label on the box is scaled with
        // it.
        box.transform.localScale = size;
        if (label != null) box.AddComponent<TextMesh>().text = label;
        return box;
    }

    static TextMesh Text(string name, Transform parent, Vector3 local_position, string text)
    {
        // The text object gets a Renderer, so Look and the scripts can hide or find it through
        // that renderer.
        TextMesh text_mesh = Obj(name, parent, local_position, typeof(Renderer), typeof(TextMesh)).GetComponent<TextMesh>();
        text_mesh.text = text;
        return text_mesh;
    }

    static Texture Tex(string name) { return new Texture { name = name }; }

    static Vector3 V(float x, float y, float z) { return new Vector3(x, y, z); }

    // Private [SerializeField] fields, set as Unity's loader does.
    static void Set(object component, string field, object value)
    {
        // Only private or other non-public instance fields are found. A name that does not match
        // makes GetField return null, and this line then throws.
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);
    }
}
