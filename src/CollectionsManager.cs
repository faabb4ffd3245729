/*
 * Runs a collectables menu and the trinkets that appear in the play area. Spawn_Random_Trinket
 * puts a random trinket into the scene. Each live trinket is kept in two parallel arrays: the
 * GameObjects, and their (set, member) pairs as Vector2. Those arrays are saved to PlayerPrefs and
 * rebuilt by Load_Trinkets_In_Game on Start. Picking a trinket up raises a per-member
 * "collectable" pref count that the Collection scripts display. Update scrolls the menu with
 * momentum and springy bounds, and turns short taps into raycasts handled by Button_Up. Awake
 * registers the component in State, and Start disables it, so it only runs again when something
 * sets enabled (as Unlocking_Display does).
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class CollectionsManager : MonoBehaviour {
        /// <summary>
        /// Members per collection: the exclusive upper bound for a random member index, and the
        /// divisor and modulus that split a flat counter into (set, member).
        /// </summary>
        private int COLLECTION_SIZE = 4;
    
        /// <summary>
        /// The array position is the set number used in pref keys and in the stored Vector2 pairs;
        /// Set_Collectable_Counts_Display_Start copies it into each Collection's
        /// m_collection_index.
        /// </summary>
        public Collection[] A_COLLECTION_SCRIPTS;

        /// <summary>
        /// Cached in Awake; its localPosition.y is the scroll position that dragging, momentum and
        /// Unlocking_Display all write.
        /// </summary>
        private Transform TRANS_COLLECTIONS_MENU;

        /// <summary>
        /// Flick velocity in local units per second, set when a drag ends and decayed in Scrolling;
        /// any touch on screen zeroes it.
        /// </summary>
        private float m_scrolling_momentum;
        /// <summary>
        /// Upper scroll bound; past it, dragging moves at 35% speed and Scrolling pulls the menu
        /// back down.
        /// </summary>
        public float MAX_Y;
        /// <summary>
        /// Lower scroll bound; below it, the same damping and pull-back apply, upwards.
        /// </summary>
        private float MIN_Y = 0.8515975f;
        /// <summary>
        /// Spring-back speed in units per second; at 60 fps that is about 0.042 per frame.
        /// </summary>
        private float RETURN_SPEED = 2.5f;

        public Renderer RENDERER_COLLECTIONS_TOP;
        public Renderer RENDERER_COLLECTIONS_TOP_TITLE_1;
        public Renderer RENDERER_COLLECTIONS_TOP_TITLE_2;
        public Renderer RENDERER_COLLECTIONS_TOP_BACK;
        public Renderer RENDERER_COLLECTIONS_TOP_BACK_ARROW;
        public Transform TRANS_SELECTION_BOX;
        public Transform TRANS_SELECTED_LOCK_BOX;
        public Texture[] TEXTURE_LOCK_AND_TIERS;
        /// <summary>
        /// Indexed by State.full_version, so that value must be 0 or 1; it gives the y of the
        /// selected-item background.
        /// </summary>
        private float[] ADS_SELECTED_BACKGROUND_POS_Y = new float[] {0, -0.03661216f};

        public GameObject PREFAB_FX_NEW_TRINKET_SPARKLE;
        public ParticleEmitter EMITTER_SPARKLE;

        /// <summary>
        /// Sum of the absolute vertical deltas over the current touch; reset on press and release,
        /// and compared with the tap threshold on release.
        /// </summary>
        private float m_delta_y_position_total_this_touch;
        /// <summary>
        /// Screen-unit threshold: a vertical delta above it starts a drag, and a touch whose total
        /// movement exceeds it is not treated as a tap.
        /// </summary>
        private float m_max_delta_y_for_button_press = 15;

        /// <summary>
        /// Set on the first drag frame and kept until release, so later small moves keep scrolling
        /// instead of counting as a tap.
        /// </summary>
        private bool m_scrolling = false;

        //Object selling
        public GameObject OBJ_T_SELLING_WILL_LOCK;
        public GameObject OBJ_SELECTED_BACKGROUND;
        public GameObject OBJ_B_SELL;
        public Transform TRANS_SELECTED_SPAWN_POINT;
        public GameObject OBJ_LINE_1_COLLECTION_BONUS;
        public TextMesh TEXT_LINE_2_BONUS_MESSAGE;
        public TextMesh TEXT_LINE_3_TRADE_MESSAGE;

        public ParticleEmitter EMITTER_PRIZES_FX;
        /// <summary>
        /// Number of Trinket_Recieved coroutines still inside their 2-second window; the emitter
        /// only stops when the last one finishes, so overlapping pickups keep it on.
        /// </summary>
        private int m_prizes_recieved_queue = 0;
        /// <summary>
        /// The display copy of the tapped trinket; it is destroyed when another trinket or a lock
        /// icon is tapped.
        /// </summary>
        private GameObject m_object_being_displayed = null;
        private Collection m_collection_script_of_object_being_displayed = null;

        /// <summary>
        /// The last three pointer positions; the drag delta is taken across two frames (this frame
        /// minus the frame before last).
        /// </summary>
        Vector2 position_frame_before_last = new Vector2(0, 0);
        Vector2 position_last_frame        = new Vector2(0, 0);
        Vector2 position_this_frame        = new Vector2(0, 0);

        //unlocks
        private bool m_unlocking_display = false;
        private int m_index_getting_unlocked = 0;
        public GameObject OBJ_REWARD_UNLOCKED;
        public TextMesh TEXT_UNLOCKED;
        public GameObject OBJ_UNLOCKED_TEXT_BACKGROUND;

        //Load trinkets from last play session
        public Array a_obj_trinkets_in_play_area = new Array();
        /// <summary>
        /// Parallel to a_obj_trinkets_in_play_area: entry i is Vector2(set, member) for object i,
        /// so both arrays must always be pushed and removed together.
        /// </summary>
        private Array a_indices_trinkets_in_play_area = new Array();

        /// <summary>
        /// Spawn points picked by the cycled slot in Spawn_Random_Trinket; restored trinkets start
        /// at slot 0 and are then moved.
        /// </summary>
        public Transform[] TRANS_TRINKET_SPAWNS;
        /// <summary>
        /// Collection index whose trinkets get an extra tilt and shrink in the selected display.
        /// </summary>
        private int GHOST_INDEX = 2;

        /// <summary>
        /// World-space box for restored trinkets; any whose saved position lies outside it on some
        /// axis is removed right after loading.
        /// </summary>
        private float LOAD_MIN_X = -1.3f;
        private float LOAD_MAX_X =  1.3f;
        private float LOAD_MIN_Y = -0.5f;
        private float LOAD_MAX_Y =  1.5f;
        private float LOAD_MIN_Z = -2.4f;
        private float LOAD_MAX_Z =  1.6f;
    
    /// <summary>
    /// Picks a random set and member (Random.Range with ints excludes the max) and spawns that
    /// prefab at a cycled spawn point. It pushes the trinket with light drag for one second, then
    /// restores its physics and saves the play area.
    /// </summary>
    public virtual IEnumerator Spawn_Random_Trinket() {
            int a_collections_index = UnityEngine.Random.Range(0, A_COLLECTION_SCRIPTS.Length);
            int a_members_index     = UnityEngine.Random.Range(0, COLLECTION_SIZE);

            // Returns the spawn slot, which the inline note gives as 0, 1 or 2; it indexes
            // TRANS_TRINKET_SPAWNS and sets the x velocity.
            int spawn_loc_index = sTools.Get_Next_Cycle_Pref("trinket_spawn_loc_index",2);//0,1,2

            GameObject trinket = A_COLLECTION_SCRIPTS[a_collections_index].A_TRINKET_PREFABS[a_members_index];
            GameObject prize   = (GameObject)Instantiate(trinket, TRANS_TRINKET_SPAWNS[spawn_loc_index].position, TRANS_TRINKET_SPAWNS[spawn_loc_index].rotation);
            Rigidbody  trinket_body = prize.rigidbody;
            // The prefab's mass and drag are kept so they can be restored after the one-second
            // launch.
            float      orig_mass    = trinket_body.mass;
            float      orig_drag    = trinket_body.drag;
            
            // Low drag for the launch keeps the velocity set below from bleeding away right after
            // spawning.
            trinket_body.mass       = .05f;
            trinket_body.drag       = .05f;
    
            // Every spawn is sent along -z at 1.15.
            Vector3 velocity_z      = trinket_body.velocity;
            velocity_z.z            = -1.15f;
            trinket_body.velocity   = velocity_z;
            Transform prize_transform = prize.transform;
            float float_spawn_loc_index = spawn_loc_index;
            Vector3 velocity_x      = trinket_body.velocity;
            // The x velocity spreads by slot: slot 0 gives 0.35, slot 1 gives -0.35, slot 2 gives
            // -1.05.
            velocity_x.x            = .35f - float_spawn_loc_index*.7f;
            trinket_body.velocity   = velocity_x;
    
            // Some trinkets get a y spin: set 1 member 1 and set 4 at -1, and all of set 2 at
            // -1.5.
            if(a_collections_index == 1 && a_members_index == 1)
            {
                Vector3 spin = trinket_body.angularVelocity;
                spin.y = -1f;
                trinket_body.angularVelocity = spin;
            }
            else if(a_collections_index == 2)
            {
                Vector3 spin = trinket_body.angularVelocity;
                spin.y = -1.5f;
                trinket_body.angularVelocity = spin;
            }
            else if(a_collections_index == 4)
            {
                Vector3 spin = trinket_body.angularVelocity;
                spin.y = -1f;
                trinket_body.angularVelocity = spin;
            }
    
            // Pushed together so index i in both arrays refers to the same trinket.
            a_obj_trinkets_in_play_area.Push(prize);
            a_indices_trinkets_in_play_area.Push(new Vector2(a_collections_index, a_members_index));
    
            // Sound, sparkle and the "got_prize_once" flag follow; the sparkle is parented to the
            // trinket, so it moves and is destroyed with it.
            State.sound_script.play_character_sfx("new_prize_appears");

            GameObject sparkle = (GameObject)Instantiate(PREFAB_FX_NEW_TRINKET_SPARKLE, prize_transform.position, prize_transform.rotation);
            sparkle.transform.parent = prize_transform;

            PlayerPrefs.SetInt("got_prize_once", 1);
            //Set_Bonus_Count_Requirement
            State.pan_player_script.Set_Bonus_Count_Requirement(1);
    
            // The wait is scaled by State.unpaused_game_speed, so the launch phase follows the
            // game's speed setting.
            yield return new WaitForSeconds(1f * State.unpaused_game_speed);
            // The trinket may be collected or removed during the wait; a destroyed Unity object
            // tests false, so its physics restore is skipped.
            if(prize)
            {
                   // The restored values grow with State.initial_bonuses_unlocked; with 2, mass
                   // gains 0.2 and drag gains 1.0.
                   trinket_body.mass    = orig_mass + State.initial_bonuses_unlocked*.1f;
                   trinket_body.drag    = orig_drag + State.initial_bonuses_unlocked*.5f;
                   sparkle.particleEmitter.emit = false;
            }
            // Saving after the wait records where the trinket has moved to, not its spawn point.
            State.collections_manager_script.Save_Trinkets_In_Game();
    }
    
    /// <summary>
    /// Scrolls the menu to the collection's BEST_VISIBILITY_POS_Y, shows a "Tier N of 6 unlocked!"
    /// banner, swaps the tier icon and sparkles at the lock. After that it hides the banner and
    /// then the text background; the whole sequence takes about 2.85 s.
    /// </summary>
    public virtual IEnumerator Unlocking_Display(int collection_index,int tier) {
            yield return new WaitForSeconds(.45f);
            // Stores the collection index in m_index_getting_unlocked.
            m_index_getting_unlocked = collection_index;
            Collection collection_script = A_COLLECTION_SCRIPTS[collection_index];
            // Counts are refreshed first, so the revealed collection shows current numbers.
            Set_Collectable_Counts_Display();
            // The menu is brought to its active position before the scroll offset is set.
            State.menus_script.Set_Position_To_Collections_Active();
            float by_y_position = collection_script.BEST_VISIBILITY_POS_Y;
            Vector3 by_position = TRANS_COLLECTIONS_MENU.localPosition;
            by_position.y        =by_y_position;
            TRANS_COLLECTIONS_MENU.localPosition = by_position;
            // While this is true, Update returns at once, so neither touch input nor the
            // spring-back in Scrolling can move the menu away from the chosen y.
            m_unlocking_display = true;
            // Start leaves the component disabled; enabling it here is what lets Update (and the
            // wolf howl check) run again.
            enabled = true;
            
            yield return new WaitForSeconds(.35f);
            //Show Unlocked
            OBJ_REWARD_UNLOCKED.SetActiveRecursively(true);
            //eg "Tier 4 of 6 unlocked!"
            TEXT_UNLOCKED.text = "Tier "+tier+" of 6 unlocked!";
            yield return new WaitForSeconds(.25f);//Pause
            // The sound plays 0.25 s after the banner appears, and the sparkle starts another 0.25
            // s later.
            State.sound_script.play_menu_sfx("collection_unlocked");
            yield return new WaitForSeconds(.25f);//unlocked message up
            EMITTER_SPARKLE.emit = true;
            // The tier icon is switched before the emitter is moved onto the collection's
            // OBJ_LOCK.
            collection_script.Switch_Tier_Icon(tier);
            // The emitter is placed on the lock icon, then offset by -0.3 in z, +0.14 in y and
            // -0.1 in x, one axis at a time.
            EMITTER_SPARKLE.transform.position = collection_script.OBJ_LOCK.transform.position;
            float new_sparkle_z_pos = EMITTER_SPARKLE.transform.position.z - .3f;
            Vector3 sparkle_position = EMITTER_SPARKLE.transform.position;
            sparkle_position.z = new_sparkle_z_pos;
            EMITTER_SPARKLE.transform.position = sparkle_position;
            float new_sparkle_y_pos = EMITTER_SPARKLE.transform.position.y + .14f;
            Vector3 sparkle_position_y = EMITTER_SPARKLE.transform.position;
            sparkle_position_y.y = new_sparkle_y_pos;
            EMITTER_SPARKLE.transform.position = sparkle_position_y;
            float new_sparkle_x_pos = EMITTER_SPARKLE.transform.position.x - .1f;
            Vector3 sparkle_position_x = EMITTER_SPARKLE.transform.position;
            sparkle_position_x.x = new_sparkle_x_pos;
            EMITTER_SPARKLE.transform.position = sparkle_position_x;
            // The sparkle is left on the new icon for 0.4 s before the banner is hidden.
            yield return new WaitForSeconds(.40f);//pause
            //Drop down
            OBJ_REWARD_UNLOCKED.active = false;
            // From here, Update handles input and scrolling again while the sparkle runs for 0.15
            // s more.
            m_unlocking_display = false;
            yield return new WaitForSeconds(.15f);//wait for drop to complete
            EMITTER_SPARKLE.emit = false;
            yield return new WaitForSeconds(1f);
            // The text background is hidden a further second after the sparkle stops.
            OBJ_UNLOCKED_TEXT_BACKGROUND.SetActiveRecursively(false);
    }
    
    /// <summary>
    /// Runs before any Start, so other scripts can reach this component through
    /// State.collections_manager_script from their own Start.
    /// </summary>
    public virtual void Awake() {
            TRANS_COLLECTIONS_MENU = transform;
            State.collections_manager_script = this;
    }
    
    /// <summary>
    /// Fills the count labels, restores saved trinkets unless State.testing_reset_to_50_coins is
    /// set, fixes render queues, starts the howl loop, then disables itself after 0.1 s.
    /// </summary>
    public virtual IEnumerator Start() {
            Set_Collectable_Counts_Display_Start();
            if(!State.testing_reset_to_50_coins)
                Load_Trinkets_In_Game();
            // A higher renderQueue draws later. The top bar (8000) and its titles and back arrow
            // (9000) draw over the sell button (7000), text lines (6000) and selected background
            // (5000). Button_Up gives the displayed trinket 10000.
            RENDERER_COLLECTIONS_TOP.material.renderQueue              =8000;
            RENDERER_COLLECTIONS_TOP_TITLE_1.material.renderQueue      =9000;
            RENDERER_COLLECTIONS_TOP_TITLE_2.material.renderQueue      =9000;
            RENDERER_COLLECTIONS_TOP_BACK.material.renderQueue         =9000;
            RENDERER_COLLECTIONS_TOP_BACK_ARROW.material.renderQueue   =9000;
            OBJ_SELECTED_BACKGROUND.renderer.material.renderQueue      =5000;
            OBJ_LINE_1_COLLECTION_BONUS.renderer.material.renderQueue  =6000;
            TEXT_LINE_2_BONUS_MESSAGE.renderer.material.renderQueue    =6000;
            TEXT_LINE_3_TRADE_MESSAGE.renderer.material.renderQueue    =6000;
            OBJ_B_SELL.renderer.material.renderQueue                   =7000;
            OBJ_T_SELLING_WILL_LOCK.renderer.material.renderQueue      =6000;
            // Coroutines keep running while the component is disabled, so this loop lasts for the
            // object's lifetime and checks enabled itself.
            StartCoroutine_Auto(Wolf_Howl());
            yield return new WaitForSeconds(.1f);
            // Disabling stops Update, so scrolling and taps only work after something re-enables
            // the component.
            enabled = false;
    }
    
    /// <summary>
    /// Endless 20-second cycle: wait 5 s, howl if the menu is enabled, then wait 15 s.
    /// </summary>
    public virtual IEnumerator Wolf_Howl() {
            while(true)
            {
                    yield return new WaitForSeconds(5);
            
                    // enabled stands in for "menu is showing", because the component is only
                    // re-enabled for the menu.
                    if (enabled)//only when this menu is displayed
                             State.sound_script.play_halloween_sfx("wolf_howl");
                    yield return new WaitForSeconds(15f);
            }
    
    }
    
    /// <summary>
    /// Credits a picked-up trinket: finds it in the object array, adds its (set, member) count,
    /// removes both array entries and destroys it. It then saves the play area and runs the prize
    /// effect with a moan sound over 2 s.
    /// </summary>
    public virtual IEnumerator Trinket_Recieved(GameObject trinket) {
            int i = 0;
            while(i<a_obj_trinkets_in_play_area.length)
            {
                      // Reference comparison; if the trinket is not in the array, nothing is
                      // credited, but the effect and save below still run.
                      if(trinket==a_obj_trinkets_in_play_area[i])
                      {
                          Vector2 trinket_values = (Vector2)a_indices_trinkets_in_play_area[i];
                          int set_value    = (int)trinket_values.x;
                          int member_value = (int)trinket_values.y;
                          Add_To_Collection(set_value,member_value);
                          // Both arrays are cut at the same index to keep them parallel.
                          a_obj_trinkets_in_play_area.RemoveAt(i);
                          a_indices_trinkets_in_play_area.RemoveAt(i);
                          Destroy(trinket);
                      }
                    i++;
            }
            // The counter lets overlapping pickups share one emitter.
            m_prizes_recieved_queue++;
            EMITTER_PRIZES_FX.emit=true;
            State.collections_manager_script.Save_Trinkets_In_Game();
            // The moan plays 1.5 s after pickup, and the counter is released 0.5 s later.
            yield return new WaitForSeconds(1.5f);//Prize is picked up
            State.sound_script.play_halloween_sfx("ghostly_moan");
            yield return new WaitForSeconds(.5f);//Prize is picked up
            m_prizes_recieved_queue--;
            // Only the last pending pickup turns the emitter off.
            if (m_prizes_recieved_queue<=0)
                    EMITTER_PRIZES_FX.emit=false;
            yield break;
    }
    
    /// <summary>
    /// Same lookup as Trinket_Recieved but with no collection credit; it removes both array entries
    /// and destroys the object. Destroy_If_Out_Of_Bounds uses it.
    /// </summary>
    public virtual void Remove_Trinket_From_Play(GameObject trinket) {
            int i = 0;
            while(i<a_obj_trinkets_in_play_area.length)
            {
                      if(trinket==a_obj_trinkets_in_play_area[i])
                      {
                          a_obj_trinkets_in_play_area.RemoveAt(i);
                          a_indices_trinkets_in_play_area.RemoveAt(i);
                          Destroy(trinket);
                      }
                    i++;
            }
    }
    
    /// <summary>
    /// Adds one to the member's count pref, then has that Collection re-check its tier.
    /// </summary>
    public virtual void Add_To_Collection(int set_value, int member_value) {
            // The key joins the two indices as decimal text: set 2, member 3 gives
            // "collectable23". Set_Collectable_Counts_Display reads the same keys.
            string var_name = "collectable" + set_value + member_value;
            int pref_value = sTools.Get_Pref(var_name, 0);
            PlayerPrefs.SetInt(var_name, pref_value+1);
    
            Collection collection_script = A_COLLECTION_SCRIPTS[set_value];
            // Update_Tier_Status runs after the pref is written, so it sees the new count.
            collection_script.Update_Tier_Status();
    }
    
    /// <summary>
    /// Subtracts one from the same pref key; unlike Add_To_Collection, it does not call
    /// Update_Tier_Status.
    /// </summary>
    public virtual void Remove_From_Collection(int set_value, int member_value) {
            string var_name = "collectable" + set_value + member_value;
            int pref_value = sTools.Get_Pref(var_name, 0);
            PlayerPrefs.SetInt(var_name, pref_value-1);
    }
    
    /// <summary>
    /// Walks a flat counter over every (set, member): set = i / COLLECTION_SIZE and member = i %
    /// COLLECTION_SIZE. With COLLECTION_SIZE 4, i = 6 gives set 1, member 2, key "collectable12".
    /// It writes "x" plus the count into each label and gives each Collection its index.
    /// </summary>
    public virtual void Set_Collectable_Counts_Display_Start() {
            int size_of_collection_array = A_COLLECTION_SCRIPTS.Length *COLLECTION_SIZE;
            for(int i=0; i<size_of_collection_array; i++)
            {
                    string var_name_int = "collectable" + i/(COLLECTION_SIZE) + string.Empty + (i%COLLECTION_SIZE);
                    int pref_value = sTools.Get_Pref(var_name_int, 0);
                    
                    int        outter_index = i/(COLLECTION_SIZE);
                    Collection collection_script_child = A_COLLECTION_SCRIPTS[outter_index];
                    // This is inside the member loop, so Attach_Lock_Icon is started
                    // COLLECTION_SIZE times on each Collection.
                    collection_script_child.StartCoroutine_Auto(collection_script_child.Attach_Lock_Icon());
                    collection_script_child.m_collection_index = outter_index;
                    collection_script_child.A_COLLECTABLES_TEXT[i%COLLECTION_SIZE].text = "x" + pref_value;
            }
    }
    
    /// <summary>
    /// Same flat walk and keys as the start version, but it only rewrites the "xN" labels.
    /// </summary>
    public virtual void Set_Collectable_Counts_Display() {
            int size_of_collection_array = A_COLLECTION_SCRIPTS.Length *COLLECTION_SIZE;
            for(int i=0; i<size_of_collection_array; i++)
            {
                    string var_name_int = "collectable" + i/(COLLECTION_SIZE) + string.Empty + (i%COLLECTION_SIZE);
                    int pref_value = sTools.Get_Pref(var_name_int, 0);
                    
                    A_COLLECTION_SCRIPTS[i/(COLLECTION_SIZE)].A_COLLECTABLES_TEXT[i%COLLECTION_SIZE].text = "x" + pref_value;
            }
    }
    
    /// <summary>
    /// Handles a released tap on the raycast-hit object. A "Trinket" tag shows an enlarged copy in
    /// the selected panel, the sell button sells the shown trinket, and a "Lock_Icon" tag shows
    /// that collection's bonus message.
    /// </summary>
    public virtual void Button_Up(GameObject touched_object) {
            // Trinket branch: reset the background, replace the previous display copy, then build
            // and adjust a new one.
            if(touched_object.tag=="Trinket")
            {
                    // The background y depends on State.full_version (0 or 1) through
                    // ADS_SELECTED_BACKGROUND_POS_Y.
                    float by_y_position = ADS_SELECTED_BACKGROUND_POS_Y[State.full_version];
                    Vector3 by_position = OBJ_SELECTED_BACKGROUND.transform.localPosition;
                    by_position.y        =by_y_position;
                    OBJ_SELECTED_BACKGROUND.transform.localPosition = by_position;
                    // The old copy is un-clicked on its Collection and destroyed before the new
                    // one is made.
                    if(m_object_being_displayed)
                    {
                             m_collection_script_of_object_being_displayed.Unclick_Collectable();
                             Destroy(m_object_being_displayed);
                    }
                    // The tapped trinket's parent must carry a Collection; Clicked_Collectable
                    // then supplies the prefab to display.
                    m_collection_script_of_object_being_displayed = (Collection)touched_object.transform.parent.GetComponent(typeof(Collection));
                    GameObject trink_prefab = m_collection_script_of_object_being_displayed.Clicked_Collectable(touched_object);
                    
                    // The copy appears at TRANS_SELECTED_SPAWN_POINT with the tapped object's
                    // rotation, and has no parent until the end of this branch.
                    GameObject trink_display = (GameObject)Instantiate(trink_prefab, TRANS_SELECTED_SPAWN_POINT.position, touched_object.transform.rotation);
                    // Without a rigidbody and collider the copy doesn't fall, and taps can't hit
                    // it.
                    Destroy(trink_display.rigidbody);
                    Destroy(trink_display.collider);
                    
                    Transform trink_display_t = trink_display.transform;
                    //Special Renders for the CandyCorn and eyeball
                    Transform t_candy_pumpkin_art = trink_display_t.Find("candy_pumpkin_art");
                    Transform t_witch_hat_art     = trink_display_t.Find("witch_hat_art");
                    Transform t_eye_art           = trink_display_t.Find("eye_art");
                    // Candy pumpkin: drawn at queue 10000, scaled by 1.1, turned -90 about y and
                    // -30 about x.
                    if (t_candy_pumpkin_art)
                    {
                            t_candy_pumpkin_art.renderer.material.renderQueue = 10000;
                            trink_display_t.localScale    = trink_display_t.localScale*1.1f;
                            float new_angle = trink_display_t.eulerAngles.y-90;
                            Vector3 new_angle_vec = trink_display_t.eulerAngles;
                            new_angle_vec.y = new_angle;
                            trink_display_t.eulerAngles = new_angle_vec;
                            float new_angle_x = trink_display_t.eulerAngles.x-30;
                            Vector3 new_angle_vec_x = trink_display_t.eulerAngles;
                            new_angle_vec_x.x = new_angle_x;
                            trink_display_t.eulerAngles = new_angle_vec_x;
                    }
                             else if (t_witch_hat_art)
                             {
                            // Witch hat: fixed angles (145, 0, 25) and lowered by 0.10.
                            t_witch_hat_art.renderer.material.renderQueue = 10000;
                            trink_display_t.eulerAngles  = new Vector3(145,0,25);
                            float new_pos_y = trink_display_t.localPosition.y-.10f;
                            Vector3 locpos = trink_display_t.localPosition;
                            locpos.y =new_pos_y;
                            trink_display_t.localPosition = locpos;
                    }
                    else if (t_eye_art)
                            t_eye_art.renderer.material.renderQueue = 10000;
                    else if ( trink_display.name == "F_Candy_Sucker(Clone)"
                        ) {
                            // Sucker copies are matched by name, and Instantiate adds "(Clone)".
                            // The copy has no parent yet, so localPosition here is its world
                            // position; it is lowered 0.10 in y and moved 0.05 back in z.
                            float new_pos_x = trink_display_t.localPosition.y - .10f;
                            Vector3 locpos_x = trink_display_t.localPosition;
                            locpos_x.y = new_pos_x;
                            trink_display_t.localPosition = locpos_x;
                            float new_pos_z = trink_display_t.localPosition.z - .05f;
                            Vector3 locpos_z = trink_display_t.localPosition;
                            locpos_z.z = new_pos_z;
                            trink_display_t.localPosition = locpos_z;
                            // This case and the final else put the whole copy on queue 10000, so
                            // it draws over the panel at 5000–7000.
                            trink_display.renderer.material.renderQueue = 10000;
                    }
                    else
                            trink_display.renderer.material.renderQueue = 10000;
    
                    //Special case for the ghost.. needs to be scaled down and tilted so that it's in the frame.
                    if (m_collection_script_of_object_being_displayed.m_collection_index == GHOST_INDEX )
                    {
                            //Tilt
                            float new_angle_x_pos = trink_display_t.localEulerAngles.x-30;
                            // Ghost set: tilted a further -30 about local x.
                            Vector3 new_angle_x_vec = trink_display_t.localEulerAngles;
                            new_angle_x_vec.x = new_angle_x_pos;
                            trink_display_t.localEulerAngles = new_angle_x_vec;
                            // This 0.9 is followed by the general 0.4, so ghost copies end at 0.36
                            // of prefab scale and others at 0.4.
                            trink_display_t.localScale = trink_display.transform.localScale*.9f;
                    }
                    //Now Scale down trink
                    trink_display_t.localScale = trink_display.transform.localScale*.4f;
                    
                    // Kept so the next trinket or lock tap can un-click and destroy it.
                    m_object_being_displayed = trink_display;
                    // Parenting comes after all placement; Unity's parent setter keeps the world
                    // transform.
                    trink_display_t.parent = State.menus_script.TRANS_MENUS;
            }
            else if(touched_object==OBJ_B_SELL)
            {
                    // Selling needs a trinket to have been shown; the warning is refreshed after
                    // Sell_Trinket changes the counts.
                    if(m_collection_script_of_object_being_displayed)
                    {
                            m_collection_script_of_object_being_displayed.Sell_Trinket();
                            Sell_Warning_Text();
                    }
                    
            }
            else if(touched_object.tag=="Lock_Icon")
            {
                    // Lock branch: the sell warning is hidden, and the OBJ_LOCK matching the
                    // tapped object decides which collection's message is shown.
                    OBJ_T_SELLING_WILL_LOCK.active = false;
                    // A linear search; break stops at the first match, and an unmatched lock icon
                    // changes nothing else.
                    for(int i=0;i<A_COLLECTION_SCRIPTS.Length;i++)
                    {
                            if(touched_object == A_COLLECTION_SCRIPTS[i].OBJ_LOCK)
                            {
                                    float by_y_position = ADS_SELECTED_BACKGROUND_POS_Y[State.full_version];//Will be reset by trink push.
                                    Vector3 by_position = OBJ_SELECTED_BACKGROUND.transform.localPosition;
                                    by_position.y        =by_y_position;
                                    OBJ_SELECTED_BACKGROUND.transform.localPosition = by_position;
                                    if(m_object_being_displayed)
                                    {
                                             m_collection_script_of_object_being_displayed.Unclick_Collectable();
                                             Destroy(m_object_being_displayed);
                                    }
                                    TRANS_SELECTED_LOCK_BOX.gameObject.active = true;
                                    // The lock box is placed in world space on the icon, then
                                    // nudged 0.001 along its own local z so it sits just off the
                                    // icon's plane.
                                    TRANS_SELECTED_LOCK_BOX.position = touched_object.transform.position;//Such a hack orientation work around, so just use world rendering
                                    float new_pos_z = TRANS_SELECTED_LOCK_BOX.localPosition.z - .001f;
                                    Vector3 locpos_z = TRANS_SELECTED_LOCK_BOX.localPosition;
                                    locpos_z.z = new_pos_z;
                                    TRANS_SELECTED_LOCK_BOX.localPosition = locpos_z;
                                    OBJ_B_SELL.active = false;
                                    OBJ_LINE_1_COLLECTION_BONUS.active = true;
                                    TEXT_LINE_3_TRADE_MESSAGE.text = string.Empty;
                                    TEXT_LINE_2_BONUS_MESSAGE.text = A_COLLECTION_SCRIPTS[i].m_bonus_message;
                                    break;
                            }
                    }
            }
    }
    
    /// <summary>
    /// Shows the lock warning only when Selling_Will_Lock_Bonus reports that selling would lock a
    /// bonus; it needs a displayed trinket's Collection.
    /// </summary>
    public virtual void Sell_Warning_Text() {
            if( m_collection_script_of_object_being_displayed.Selling_Will_Lock_Bonus())
                    OBJ_T_SELLING_WILL_LOCK.active = true;
            else
                    OBJ_T_SELLING_WILL_LOCK.active = false;
    }
    
    /// <summary>
    /// Puts the panel into sell mode with the given trade text, the reverse of the lock branch in
    /// Button_Up, and refreshes the warning.
    /// </summary>
    public virtual void Set_Sell_Display_Text(string trade_message) {
            OBJ_B_SELL.active = true;
            OBJ_LINE_1_COLLECTION_BONUS.active = false;
            TEXT_LINE_2_BONUS_MESSAGE.text = string.Empty;
            TEXT_LINE_3_TRADE_MESSAGE.text = trade_message;
            Sell_Warning_Text();
    }
    
    /// <summary>
    /// Writes each live trinket under index-suffixed keys (set, member, position xyz, Euler xyz),
    /// then "trinks_saved" as the count. Entries at or above the new count stay in prefs, but
    /// Load_Trinkets_In_Game only reads below the count.
    /// </summary>
    public virtual void Save_Trinkets_In_Game() {
            int last_saved_count = sTools.Get_Pref("trinks_saved", 0);
            int saved_count      = 0;
            // Driven by the index array; the guard below stops early if the object array is
            // shorter, so only consistent pairs are saved.
            for(int i = 0;i<a_indices_trinkets_in_play_area.length;i++)
            {
                Vector2 this_trinket_id         = (Vector2)a_indices_trinkets_in_play_area[i];
                if(i>=a_obj_trinkets_in_play_area.length)
                {
                    Debug.Log("WARNING a_indices_trinkets_in_play_area.length > a_obj_trinkets_in_play_area.length");
                    break;
                }
                GameObject    this_tinket_object = (GameObject)a_obj_trinkets_in_play_area[i];
                Transform     this_tinket_trans  = this_tinket_object.transform;
                //Store indices
                PlayerPrefs.SetInt("s_trink_set"+i,(int)this_trinket_id.x);
                PlayerPrefs.SetInt("s_trink_member"+i,(int)this_trinket_id.y);
                //Store Positions
                PlayerPrefs.SetFloat("s_trink_pos_x"+i,this_tinket_trans.position.x);
                PlayerPrefs.SetFloat("s_trink_pos_y"+i,this_tinket_trans.position.y);
                PlayerPrefs.SetFloat("s_trink_pos_z"+i,this_tinket_trans.position.z);
                //Store Euler Angles
                PlayerPrefs.SetFloat("s_trink_angle_x"+i,this_tinket_trans.eulerAngles.x);
                PlayerPrefs.SetFloat("s_trink_angle_y"+i,this_tinket_trans.eulerAngles.y);
                PlayerPrefs.SetFloat("s_trink_angle_z"+i,this_tinket_trans.eulerAngles.z);
                saved_count++;
            }
            // The count is written last and only covers entries written in this pass.
            PlayerPrefs.SetInt("trinks_saved", saved_count);
    }
    
    /// <summary>
    /// Rebuilds the saved play area: each entry is instantiated at spawn 0, pushed onto both
    /// arrays, moved to its saved position and angles, and removed again if outside the load box.
    /// </summary>
    public virtual void Load_Trinkets_In_Game() {
            // With no save, the count defaults to 0 and nothing is loaded.
            int prefs_count = sTools.Get_Pref("trinks_saved", 0);
            for(int this_trinket_id=0;this_trinket_id<prefs_count;this_trinket_id++)
            {
                Vector2 trink_previoulsy_saved;
                trink_previoulsy_saved.x = sTools.Get_Pref("s_trink_set"+this_trinket_id,0);
                trink_previoulsy_saved.y = sTools.Get_Pref("s_trink_member"+this_trinket_id,0);
                // The index pair is pushed before the object, and both before the bounds check, so
                // Remove_Trinket_From_Play can find and remove them.
                a_indices_trinkets_in_play_area.Push(trink_previoulsy_saved);
                GameObject trinket = A_COLLECTION_SCRIPTS[(int)trink_previoulsy_saved.x].A_TRINKET_PREFABS[(int)trink_previoulsy_saved.y];
                // The spawn position is only a placeholder, overwritten field by field from prefs
                // below.
                GameObject prize   = (GameObject)Instantiate(trinket, TRANS_TRINKET_SPAWNS[0].position, TRANS_TRINKET_SPAWNS[0].rotation);
                a_obj_trinkets_in_play_area.Push(prize);
                Transform     this_tinket_trans  = prize.transform;
                //Use Saved Positions, and euler angles
                float pos_x       = sTools.Get_Pref("s_trink_pos_x"+this_trinket_id, 1f);
                Vector3 new_pos_x = this_tinket_trans.position;
                new_pos_x.x        = pos_x;
                this_tinket_trans.position =  new_pos_x;
                float pos_y       = sTools.Get_Pref("s_trink_pos_y"+this_trinket_id, 1f);
                Vector3 new_pos_y = this_tinket_trans.position;
                new_pos_y.y        = pos_y;
                this_tinket_trans.position =  new_pos_y;
                float pos_z       = sTools.Get_Pref("s_trink_pos_z"+this_trinket_id, 1f);
                Vector3 new_pos_z = this_tinket_trans.position;
                new_pos_z.z        = pos_z;
                this_tinket_trans.position =  new_pos_z;
                float angle_x     = sTools.Get_Pref("s_trink_angle_x"+this_trinket_id, 1f);
                Vector3 new_angle_x = this_tinket_trans.eulerAngles;
                new_angle_x.x        = angle_x;
                this_tinket_trans.eulerAngles =  new_angle_x;
                float angle_y     = sTools.Get_Pref("s_trink_angle_y"+this_trinket_id, 1f);
                Vector3 new_angle_y = this_tinket_trans.eulerAngles;
                new_angle_y.y        = angle_y;
                this_tinket_trans.eulerAngles =  new_angle_y;
                float angle_z     = sTools.Get_Pref("s_trink_angle_z"+this_trinket_id, 1f);
                Vector3 new_angle_z = this_tinket_trans.eulerAngles;
                new_angle_z.z        = angle_z;
                this_tinket_trans.eulerAngles =  new_angle_z;
                // After restoring the transform, a trinket outside the load box is removed from
                // both arrays and destroyed.
                Destroy_If_Out_Of_Bounds(this_tinket_trans);
            }
    }
    
    /// <summary>
    /// Flags the trinket if any axis lies outside its LOAD range. For example, x = 1.4 exceeds
    /// LOAD_MAX_X 1.3, so it goes even if y and z fit.
    /// </summary>
    public virtual void Destroy_If_Out_Of_Bounds(Transform trinket_transform) {
            bool destroy_object=false;
            if(trinket_transform.position.x<LOAD_MIN_X || trinket_transform.position.x>LOAD_MAX_X)
             destroy_object = true;
            if(trinket_transform.position.y<LOAD_MIN_Y || trinket_transform.position.y>LOAD_MAX_Y)
             destroy_object = true;
            if(trinket_transform.position.z<LOAD_MIN_Z || trinket_transform.position.z>LOAD_MAX_Z)
             destroy_object = true;
            // Removal goes through Remove_Trinket_From_Play so both arrays stay parallel.
            if(destroy_object)
            {
                Remove_Trinket_From_Play(trinket_transform.gameObject);
            }
    }
    
    /// <summary>
    /// Per frame: skip everything during an unlock display, apply momentum or spring-back, then
    /// process the first touch (or the mouse) as a drag, a flick release or a tap.
    /// </summary>
    public virtual void Update() {
            // The early return also skips Scrolling, so the unlock position is held.
            if (m_unlocking_display)
                    return;
            //Slide
            Scrolling();
            //Input
            if(InputTools.Get_Touch_Count() > 0)
            {
                    // Only the first touch is read; with a mouse, the Touch stays default and
                    // InputTools decides the phases.
                    Vector2 position_delta_since_last_frame = new Vector2();
    
                    //Find new changes.
    
                    Touch touch = new Touch();
                    //Move along: to find delay since more accurate results coming from position_last_frame and position_frame_before_last
                    position_frame_before_last = position_last_frame;
                    // The history shifts before the new sample is stored; the following line moves
                    // last frame into frame-before-last.
                    position_last_frame        = position_this_frame;
                    // The mouse path reads Input.mousePosition; otherwise touch 0 supplies the
                    // position and the phase.
                    if(InputTools.is_using_mouse)
                    {
                            position_this_frame = Input.mousePosition;
                    }
                    else
                    {
                            touch = Input.GetTouch(0);
                            position_this_frame = touch.position;
                    }
                    // On the first frame of a press, the history moves up so the stale position
                    // from the previous touch is not used as frame-before-last on the next frame.
                    if(InputTools.Phase_is_Began(touch))
                    {
                            position_frame_before_last = position_last_frame;
                            position_last_frame        = position_this_frame  ;
                    }
                    //find difference
                    position_delta_since_last_frame = position_this_frame - position_frame_before_last;
                    // Scrolls only after the press frame, once the two-frame delta passes the
                    // threshold or a drag is already under way.
                    if (!InputTools.Phase_is_Began(touch) && (Mathf.Abs(position_delta_since_last_frame.y)> m_max_delta_y_for_button_press || m_scrolling ) )
                    {
                            // Screen-to-local factor: a 100-unit delta moves the menu 0.17, or
                            // 0.0595 when past a bound (×0.35).
                            float multiplier = .0017f;
                            float current_position = TRANS_COLLECTIONS_MENU.localPosition.y;
                            if(current_position>MAX_Y)
                                    multiplier*=.35f;
                            else if(current_position<MIN_Y)
                                    multiplier*=.35f;
                            float new_position = TRANS_COLLECTIONS_MENU.localPosition.y + position_delta_since_last_frame.y*multiplier;
                            Vector3 local_pos = TRANS_COLLECTIONS_MENU.localPosition;
                            local_pos.y        = new_position;
                            TRANS_COLLECTIONS_MENU.localPosition = local_pos;
                            m_scrolling = true;
                    }
                    if(InputTools.Phase_is_Ended(touch))
                    {
                            if(Mathf.Abs(position_delta_since_last_frame.y)> m_max_delta_y_for_button_press || m_scrolling )
                            {
                                // The release flick is 4% of the last delta, clamped to ±3: -50
                                // gives -2, and 100 gives 4, clamped to 3.
                                m_scrolling_momentum = position_delta_since_last_frame.y*.04f;
                                float max_momentum = 3;
                                if(m_scrolling_momentum<0)
                                        m_scrolling_momentum=Mathf.Clamp(m_scrolling_momentum, -max_momentum, 0);
                                else if (m_scrolling_momentum>0)
                                        m_scrolling_momentum=Mathf.Clamp(m_scrolling_momentum,  0, max_momentum);
                            }
                            // Cleared on every release, so the next touch must pass the threshold
                            // again to scroll.
                            m_scrolling=false;
                    }
    
                    // The tap total is reset on press, checked and reset on release, and grows by
                    // the absolute delta on every frame in between.
                    if(InputTools.Phase_is_Began(touch))
                            m_delta_y_position_total_this_touch = 0;
                    else if(InputTools.Phase_is_Ended(touch))
                    {

                             // A release counts as a tap only if total movement stayed at or under
                             // the threshold; a ray from the main camera then picks the object, up
                             // to 100 units away.
                             if (!(m_delta_y_position_total_this_touch>m_max_delta_y_for_button_press))
                             {
                                 // InputTools.Get_Position gives the release point for both the
                                 // mouse and touch paths.
                                 Ray ray = Camera.main.ScreenPointToRay(InputTools.Get_Position(touch));
                                 RaycastHit hit = new RaycastHit();
                                 if (Physics.Raycast(ray, out hit, 100))//look only for close objects
                                     Button_Up(hit.collider.gameObject);
                             }
                             m_delta_y_position_total_this_touch = 0;
                    }
    
                    else
                             m_delta_y_position_total_this_touch += Mathf.Abs(position_delta_since_last_frame.y);
    
    
            }
    }
    
    /// <summary>
    /// With a finger down, momentum is dropped so the drag code alone moves the menu. Otherwise,
    /// momentum above 0.025 is decayed and applied; at or below that, a menu outside [MIN_Y, MAX_Y]
    /// is pulled back at RETURN_SPEED.
    /// </summary>
    public virtual void Scrolling() {
            // Any touch, even one with no movement, stops a running flick at once.
            if(InputTools.Get_Touch_Count() > 0)
                               m_scrolling_momentum = 0;
            else
            {
                              //Scroll Out
                              float current_y_pos = TRANS_COLLECTIONS_MENU.localPosition.y;
                              float new_y_pos;
                              // This decay is per frame, not per second: 3 × 0.92^n falls to 0.025
                              // after about 58 frames inside the bounds; outside, ×0.3 per frame
                              // kills it within a few frames.
                              if (!(Mathf.Abs(m_scrolling_momentum) <= .025f))
                              {
                                       // Momentum is cut harder past a bound, so a flick barely
                                       // overshoots before the spring-back takes over.
                                       if(current_y_pos>MAX_Y)
                                               m_scrolling_momentum*=.3f;
                                       else if(current_y_pos<MIN_Y)
                                               m_scrolling_momentum*=.3f;
                                       else
                                               m_scrolling_momentum*=.92f;
                                       // Momentum is scaled by deltaTime, so it acts as units per
                                       // second while it lasts.
                                       new_y_pos = TRANS_COLLECTIONS_MENU.localPosition.y + m_scrolling_momentum*Time.deltaTime;
                                       Vector3 local_pos = TRANS_COLLECTIONS_MENU.localPosition;
                                       local_pos.y        = new_y_pos;
                                       TRANS_COLLECTIONS_MENU.localPosition = local_pos;
                              }
                              else //Momentum is 0
                              {
                                      // Spring-back. For example, with y = MAX_Y + 0.03 and
                                      // deltaTime 1/60, the destination is MAX_Y - 0.0117, which
                                      // passes the bound, so y snaps to MAX_Y.
                                      if(current_y_pos>MAX_Y)
                                      {
                                               // Snapping when the step would cross MAX_Y stops the
                                               // menu from overshooting and bouncing between the
                                               // bounds.
                                               float destination = current_y_pos - RETURN_SPEED*Time.deltaTime;
                                               if (!(destination> MAX_Y))
                                               {
                                                       float snap_to_y = MAX_Y;
                                                       Vector3 local_pos = TRANS_COLLECTIONS_MENU.localPosition;
                                                       local_pos.y        = snap_to_y;
                                                       TRANS_COLLECTIONS_MENU.localPosition = local_pos;
                                               }
                                               else
                                               {
                                                       float glide_to_y = destination;
                                                       Vector3 local_pos = TRANS_COLLECTIONS_MENU.localPosition;
                                                       local_pos.y        = glide_to_y;
                                                       TRANS_COLLECTIONS_MENU.localPosition = local_pos;
                                               }
                                      }
                                      else if (current_y_pos < MIN_Y)
                                      {
                                              // This mirrors the upper case: move up by
                                              // RETURN_SPEED × deltaTime, snapping to MIN_Y once
                                              // the step would reach or pass it.
                                              float destination = current_y_pos + RETURN_SPEED*Time.deltaTime;
                                              if (!(destination <MIN_Y))
                                              {
                                                      float snap_to_y = MIN_Y;
                                                      Vector3 local_pos = TRANS_COLLECTIONS_MENU.localPosition;
                                                      local_pos.y        = snap_to_y;
                                                      TRANS_COLLECTIONS_MENU.localPosition = local_pos;
                                              }
                                              else//glide towards new destination
                                              {
                                                      float glide_to_y = destination;
                                                      Vector3 local_pos = TRANS_COLLECTIONS_MENU.localPosition;
                                                      local_pos.y        = glide_to_y;
                                                      TRANS_COLLECTIONS_MENU.localPosition = local_pos;
                                              }
                                      }
                              }
            }
    }
}
