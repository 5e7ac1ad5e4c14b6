/*
 * Sets up a BepInEx client plugin that draws a cosmetic backpack with stowed gear, boss keepsakes
 * and a swamp key, and adds inventory, crafting-search and portable-pack hooks. Awake binds every
 * config entry first, then installs several separately named Harmony instances, each inside its
 * own try block, so a failure unpatches only that group. On headless servers only the
 * portable-pack persistence hooks are installed. The VisEquipment postfixes route player visuals
 * through Ensure, which creates, keeps or removes a BackpackRig per player. Update polls hotkeys
 * and ticks helpers only for the groups that installed, and OnDestroy shuts helpers down and
 * unpatches every group.
 */
using BepInEx;
using BepInEx.Configuration;
using BepInEx.Logging;
using HarmonyLib;
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

namespace OctoPack {
    [BepInPlugin("OctoPack","OctoPack","1.7.4")]
    [BepInDependency(EquipmentSlotsBridge.Guid, BepInDependency.DependencyFlags.SoftDependency)]
    [BepInDependency("treextr.pathofvalheiman", BepInDependency.DependencyFlags.SoftDependency)]
    [BepInIncompatibility("Evtemex.Backpack")]
    public sealed class BackpackPlugin:BaseUnityPlugin{
        /// <summary>
        /// Set at the start of Awake and cleared in OnDestroy only if it still points at this
        /// plugin; the static Harmony postfixes reach the plugin through it and do nothing when it
        /// is null.
        /// </summary>
        internal static BackpackPlugin Instance;
        internal ConfigEntry<bool> PerformanceDiagnostics;
        internal ConfigEntry<bool> BackpackPanelMoved;
        internal ConfigEntry<bool> PackSlotMoved;
        internal ConfigEntry<Vector2> BackpackPanelPosition;
        internal ConfigEntry<Vector2> PackSlotPosition;
        internal ConfigEntry<bool> SwampKeyEnabled,SwampKeySway;
        internal ConfigEntry<float> SwampKeyLength,SwampKeyMass,SwampKeyDrag,SwampKeyResponse,
            SwampKeyGravity,SwampKeyPendulumLength,SwampKeySwingLimit;
        internal ConfigEntry<Vector3> SwampKeyOffset,SwampKeyAngles;
        internal ConfigEntry<KeyboardShortcut> CapeToggleKey;
        internal ConfigEntry<bool> InventoryBenefits;
        internal ConfigEntry<bool> CharmContacts;
        internal ConfigEntry<float> CharmDrag,CharmMovementResponse,
            CharmGravityStrength,CharmSwingLimit,CharmAccelerationSmoothing,CharmVisualSmoothing,
            CharmContactTolerance;
        /// <summary>
        /// Indexed 0 Bonemass, 1 Moder, 2 Yagluth, the order of the name arrays in Awake;
        /// CharmLength uses the same order.
        /// </summary>
        internal readonly ConfigEntry<float>[] CharmMass=new ConfigEntry<float>[3];
        internal readonly ConfigEntry<float>[] CharmLength=new ConfigEntry<float>[3];
        internal ConfigEntry<bool> GravityCharms;
        internal ConfigEntry<bool>Enabled,OtherPlayers,Sway,PreventPackClipping,
            BossKeepsakes,CharmSway,CapeCollisions,LiquidSlosh,FixedBucklerMount,HideCape;
        internal ConfigEntry<KeyboardShortcut> ToggleKey;
        internal ConfigEntry<KeyboardShortcut> ReloadConfigKey;
        internal ConfigEntry<bool> EnableConfigReload;
        internal ConfigEntry<int>TexturePixelSize,KeepsakeTexturePixelSize;
        internal ConfigEntry<float> GlassOpacity,LiquidOpacity,HangingSway,BroochSway,
            WalkingHangingSway,WalkingBroochSway;
        internal ConfigEntry<float>SprintMotionMultiplier,Scale,WeaponSway,ShieldSway,BucklerSway,TurnLag,BucklerRearwardAngle;
        internal ConfigEntry<Vector3>BucklerAngles;
        /// <summary>
        /// These four arrays share the keepsake order Eikthyr, Elder, Bonemass, Moder, Yagluth,
        /// Queen, Fader, so index 2 is Bonemass in each.
        /// </summary>
        internal readonly ConfigEntry<float>[] KeepsakeSizes=new ConfigEntry<float>[7];
        internal readonly ConfigEntry<bool>[] ShowKeepsake=new ConfigEntry<bool>[7];
        internal readonly ConfigEntry<Vector3>[] KeepsakeOffsets=new ConfigEntry<Vector3>[7];
        internal readonly ConfigEntry<Vector3>[] KeepsakeAngles=new ConfigEntry<Vector3>[7];
        internal ConfigEntry<Vector3>PackOffset,WeaponOffset,BucklerOffset,ShieldOffset;
        internal ConfigEntry<string>BucklerNames;
        internal GearPlacementConfig GearPlacement;
        internal BackpackAsset Asset;
        internal KeepsakeAsset Keepsakes;
        internal BonemassAsset Bonemass;
        internal EggKeepsake Egg;
        /// <summary>
        /// One Harmony instance per feature group. Awake sets a group's field to null when that
        /// group fails, and Update checks the inventory and key fields for null to skip their
        /// ticks.
        /// </summary>
        Harmony harmony, inventoryHarmony, keyHarmony, searchHarmony, portableDataHarmony;
        internal ConfigEntry<bool> CraftSearchEnabled;
        /// <summary>
        /// Becomes true only after both VisEquipment postfixes are applied. ShouldShow returns
        /// false until then, so no rig is ever created without its hooks.
        /// </summary>
        bool visualHooksReady;
        /// <summary>
        /// Lets Report log only the first visual failure, so a fault repeated every frame does not
        /// flood the log.
        /// </summary>
        bool loggedError;
        /// <summary>
        /// Earliest realtimeSinceStartup at which Ensure may try to load the backpack asset again
        /// after an attempt.
        /// </summary>
        float nextAssetAttempt;
        /// <summary>
        /// One-time flags for LogCapeReady and LogCapeWarning, so each message is written at most
        /// once per session.
        /// </summary>
        bool capeReady, capeWarning;
        // Public Integration API. Other mods should rely on these methods rather than OctoPack's internal fields.
        public static Transform GetPackRoot(Player player){return BackpackRig.RootFor(player);}
        public static ItemDrop.ItemData GetEquippedPack(Player player){return PackEquipment.Item(player);}
        public static bool IsBackpackSlot(Player player,ItemDrop.ItemData item){return BackpackInventory.ContainsInBackpack(player,item);}
        /// <summary>
        /// Falls back to 1.25 when no plugin instance exists, the same value as the BackpackScale
        /// default.
        /// </summary>
        public static float VisualScale=>Instance?Instance.Scale.Value:1.25f;
        public static Transform GetWorldPackRoot(ItemDrop item){return PortablePackVisual.RootFor(item);}
        /// <summary>
        /// The owner object is the key for registration, so another mod passes the same owner to
        /// UnregisterPortableVisuals.
        /// </summary>
        public static void RegisterPortableVisuals(object owner,
            Action<Transform,ItemDrop.ItemData,Inventory,Action> refresh,
            Action<Transform> release){PortablePackVisual.Register(owner,refresh,release);}
        public static void UnregisterPortableVisuals(object owner){PortablePackVisual.Unregister(owner);}
        /// <summary>
        /// Forwards straight to DroppedPackPhysics with the given root, profile and pose strings;
        /// the plugin adds nothing.
        /// </summary>
        public static void RequestPortableContacts(Transform root,string profile,
            string pose){DroppedPackPhysics.RequestContacts(root,profile,pose);}
        void Awake(){
            Instance=this;
            // Legacy migration runs before any binding: a bound entry saves the file, and the old
            // file is copied only while no new one exists. Every binding sees migrated values.
            LegacyMigration.Config(Config);
            // These first Inventory UI entries and the diagnostics entry are bound with
            // Config.Bind directly, while the later entries go through BakedDefaults.Bind.
            PerformanceDiagnostics=Config.Bind("Diagnostics","DeathPerformanceReports",true,"Record bounded local FPS and CPU timing summaries for 60 seconds after a death. Reports go to BepInEx/LogOutput.log. Disable to stop timing. Timed scopes overlap.");
            BackpackPanelMoved=Config.Bind("Inventory UI","BackpackPanelMoved",false,"False: follow the bottom of the player inventory as its size changes. Alt + left-drag the backpack panel to save a fixed screen position. Set false to resume following.");
            // Stored as screen fractions, not pixels: the default (0.25, 0.40) centres the panel a
            // quarter of the way across and 40 percent up the screen, whatever the resolution.
            BackpackPanelPosition=Config.Bind("Inventory UI","BackpackPanelPosition",new Vector2(0.25f,.40f),"Saved backpack panel center as a fraction of the screen. Used only after Alt-dragging.");
            PackSlotMoved=Config.Bind("Inventory UI","PackSlotMoved",false,"Alt + left-drag the Pack equip slot to save its own screen position. Set false to restore its automatic position.");
            PackSlotPosition=Config.Bind("Inventory UI","PackSlotPosition",new Vector2(0.25f,.65f),"Saved Pack equip slot center as a fraction of the screen. Independent of the backpack panel.");
            SurfaceDetail.Configure(Config);
            CraftSearchEnabled=BakedDefaults.Bind(Config,"CraftingSearch","Enabled",true,"Show a recipe-name search box in the crafting and upgrade lists. Restart after changing.");
            SwampKeyEnabled=BakedDefaults.Bind(Config,"SwampKeychain","Enabled",true,"Show the leather-loop key after this character binds a Swamp Key using Alt + left-click in inventory. Hiding it does not remove permanent crypt access.");
            SwampKeySway=BakedDefaults.Bind(Config,"SwampKeychain","Sway",true,"Movement-driven gravity swing. When disabled the key still hangs downward and settles.");
            // AcceptableValueRange makes BepInEx clamp values outside .04 to .18 to that range.
            SwampKeyLength=BakedDefaults.Bind(Config,"SwampKeychain","Length",.12f,new ConfigDescription("Key length in pack-space metres.",new AcceptableValueRange<float>(.04f,.18f)));
            SwampKeyOffset=BakedDefaults.Bind(Config,"SwampKeychain","Offset",Vector3.zero,"Loop and key position offset: X right, Y up, negative Z outward, in pack-space metres.");
            SwampKeyAngles=BakedDefaults.Bind(Config,"SwampKeychain","ModelAngles",Vector3.zero,"Additional native-model orientation in degrees. Adjust only if another mod replaces the CryptKey visual.");
            SwampKeyMass=BakedDefaults.Bind(Config,"SwampKeyPhysics","Mass",.1f,new ConfigDescription("Cosmetic mass. Higher mass retains swing longer at the same damping; does not change inventory weight.",new AcceptableValueRange<float>(.025f,2f)));
            SwampKeyDrag=BakedDefaults.Bind(Config,"SwampKeyPhysics","Damping",.3f,new ConfigDescription("Air resistance. Higher values settle faster; zero removes damping.",new AcceptableValueRange<float>(0f,4f)));
            SwampKeyResponse=BakedDefaults.Bind(Config,"SwampKeyPhysics","MovementResponse",1f,new ConfigDescription("Strength of swing caused by backpack movement. Zero removes movement-driven swing.",new AcceptableValueRange<float>(0f,3f)));
            SwampKeyGravity=BakedDefaults.Bind(Config,"SwampKeyPhysics","GravityStrength",1f,new ConfigDescription("Gravity multiplier. 1 is normal gravity.",new AcceptableValueRange<float>(0f,3f)));
            SwampKeyPendulumLength=BakedDefaults.Bind(Config,"SwampKeyPhysics","PendulumLength",0f,new ConfigDescription("Physics length in metres; zero follows key size automatically. Positive values clamp to 0.025-0.25. Longer lengths swing more slowly; does not resize the model.",new AcceptableValueRange<float>(0f,.25f)));
            SwampKeySwingLimit=BakedDefaults.Bind(Config,"SwampKeyPhysics","SwingLimit",55f,new ConfigDescription("Maximum free swing from downward vertical in degrees. Pack collision correction may push the visual farther outward.",new AcceptableValueRange<float>(5f,75f)));
            InventoryBenefits=BakedDefaults.Bind(Config,"Gameplay","InventoryBenefits",true,"Equipped pack: 4 slots and +100 carry, first upgrade adds 2 slots and 42 carry; later upgrades add 3 slots and 43 carry. Counts are fixed. Disabled occupied slots remain accessible for removing their contents.");
            Enabled=BakedDefaults.Bind(Config,"General","Enabled",true,"Show the cosmetic backpack and reposition stowed equipment. Inventory benefits are controlled separately under Gameplay.");
            EnableConfigReload=BakedDefaults.Bind(Config,
                "General","EnableConfigReload",false,
                "Enable the F6 config reload shortcut. Enabled by default; restart after changing this setting in the config.");
            ReloadConfigKey=BakedDefaults.Bind(Config,"General","ReloadConfigKey",new KeyboardShortcut(KeyCode.F6),"Reload edited config while playing, including live group and individual equipment placement. Ignored during text input.");
            ToggleKey=BakedDefaults.Bind(Config,"General","ToggleKey",new KeyboardShortcut(KeyCode.Backslash),"Toggle the cosmetic mod on/off. Off restores vanilla stowed weapons and shields. Ignored while menus or text entry are open.");
            CapeCollisions=BakedDefaults.Bind(
                Config,
                "Motion",
                "CapeCollisions",
                true,
                "Add a continuous, overlapping Magica Cloth 2 collision envelope over the pack and bedroll. Stowed weapons and shields do not collide with the cape. Unsupported cape systems are left unchanged.");
            HideCape=BakedDefaults.Bind(Config,"Appearance",
                "HideOwnCape",false,
                "Hide only your equipped cape model on this client. The cape remains equipped with all normal effects. F8 toggles this setting.");
            CapeToggleKey=BakedDefaults.Bind(Config,
                "General","CapeToggleKey",new KeyboardShortcut(KeyCode.F8),
                "Toggle local cape visibility without unequipping it. Ignored in menus and text input.");
            OtherPlayers=BakedDefaults.Bind(Config,"General","ShowOnOtherPlayers",true,"Also render this on other visible players using their normal replicated equipment.");
            BossKeepsakes=BakedDefaults.Bind(Config,"Keepsakes","Enabled",true,"Show keepsakes added by crafting boss upgrades onto the equipped pack.");
            FixedBucklerMount=BakedDefaults.Bind(
                Config,
                "Placement",
                "FixedBucklerMount",false,
                "Keep bucklers at a fixed position and angle relative to the backpack, independent of character pose. Disables independent buckler sway and contact offsets; the pack still moves normally.");
            BucklerRearwardAngle=BakedDefaults.Bind(Config,"Placement","BucklerRearwardAngle",0f,new ConfigDescription("Fixed rearward turn from the left side of the pack. 0 faces directly sideways; 20 gives the narrower reference angle; 90 faces straight backward. Restart after changing.",new AcceptableValueRange<float>(0f,90f)));
            BucklerAngles=BakedDefaults.Bind(
                Config,
                "Placement",
                "BucklerAngles",new Vector3(30f,110f,0f),
                "Extra fixed pitch (X), yaw (Y), roll (Z) in backpack coordinates. Applied independently of character pose. Can be adjusted while playing with a config manager.");
            LiquidSlosh=BakedDefaults.Bind(Config,"Keepsakes","BonemassLiquidSlosh",true,"Animate liquid inside the Bonemass glass bottle while moving; settles after stopping. Cosmetic and client-side only.");
            GravityCharms=BakedDefaults.Bind(Config,
                "KeepsakePhysics","Gravity",true,
                "Hang Bonemass, Moder and Yagluth toward world gravity, with inertia from movement and pack/bedroll contact. Cosmetic client simulation.");
            CharmDrag=BakedDefaults.Bind(Config,
                "KeepsakePhysics","Drag",.15f,
                new ConfigDescription("Air/leather damping. Higher values settle faster.",new AcceptableValueRange<float>(.02f,2f)));
            // Each loop pairs a name and a default by index, so the names and defaults arrays must
            // stay in the same order. For example, i=1 binds ModerMass with 0.20 into
            // CharmMass[1].
            string[] charmMassNames={"BonemassMass","ModerMass","YagluthMass"};
            float[] charmMassDefaults={.12f,.20f,.06f};
            for(int i=0;i<3;i++)CharmMass[i]=BakedDefaults.Bind(Config,
                "KeepsakePhysics",charmMassNames[i],charmMassDefaults[i],
                new ConfigDescription("Cosmetic mass in kilograms; heavier keepsakes retain motion longer against drag.",
                new AcceptableValueRange<float>(.025f,2f)));
            string[] charmLengthNames={"BonemassPendulumLength","ModerPendulumLength","YagluthPendulumLength"};
            float[] charmLengthDefaults={.09f,.075f,.065f};
            for(int i=0;i<3;i++)CharmLength[i]=BakedDefaults.Bind(Config,
                "KeepsakePhysics",charmLengthNames[i],charmLengthDefaults[i],
                new ConfigDescription("Effective distance to the center of mass, metres. Larger values give slower swings without changing the model or strap length.",
                new AcceptableValueRange<float>(.025f,.25f)));
            CharmMovementResponse=BakedDefaults.Bind(Config,
                "KeepsakePhysics","MovementResponse",1.6f,
                new ConfigDescription("How strongly movement excites the swing. Larger values give more motion.",new AcceptableValueRange<float>(0f,4f)));
            CharmGravityStrength=BakedDefaults.Bind(Config,
                "KeepsakePhysics","GravityStrength",1f,
                new ConfigDescription("Gravity multiplier. 1 is normal gravity; lower values give slower swings.",new AcceptableValueRange<float>(.1f,3f)));
            CharmSwingLimit=BakedDefaults.Bind(Config,
                "KeepsakePhysics","SwingLimitDegrees",45f,
                new ConfigDescription("Free pendulum angle from down. Contact may require extra outward lean.",new AcceptableValueRange<float>(5f,75f)));
            CharmAccelerationSmoothing=BakedDefaults.Bind(Config,
                "KeepsakePhysics","AccelerationSmoothingSeconds",.10f,
                new ConfigDescription("Smooth movement input. Larger values reduce sharp jerks.",new AcceptableValueRange<float>(.02f,.5f)));
            CharmVisualSmoothing=BakedDefaults.Bind(Config,
                "KeepsakePhysics","VisualSmoothingSeconds",.04f,
                new ConfigDescription("Smooth rendered rotation, including collision corrections. Larger values smooth more but delay the motion.",new AcceptableValueRange<float>(.005f,.2f)));
            CharmContacts=BakedDefaults.Bind(Config,
                "KeepsakePhysics","PackAndBedrollContact",true,
                "Limit penetration into pack/bedroll. Can be disabled to compare free swing. Motion/PreventPackClipping must also be enabled.");
            CharmContactTolerance=BakedDefaults.Bind(Config,
                "KeepsakePhysics","ContactToleranceMetres",.004f,
                new ConfigDescription("Small cosmetic overlap allowed at contact. Larger values reduce snagging but allow more clipping.",new AcceptableValueRange<float>(0f,.015f)));
            CharmSway=BakedDefaults.Bind(Config,"Keepsakes","HangingCharmSway",true,"Animate all seven keepsakes. Hanging pieces use more sway; pinned brooches use subtle three-axis motion.");
            GlassOpacity=BakedDefaults.Bind(Config,"Keepsakes","GlassOpacity",.01f,new ConfigDescription("Bonemass glass opacity; lower values make liquid easier to see.",new AcceptableValueRange<float>(.001f,.4f)));
            LiquidOpacity=BakedDefaults.Bind(Config,"Keepsakes","LiquidOpacity",.78f,new ConfigDescription("Green liquid opacity inside the bottle.",new AcceptableValueRange<float>(.30f,1f)));
            HangingSway=BakedDefaults.Bind(Config,"Keepsakes","HangingSwayDegrees",9f,new ConfigDescription("Full sprint range for Bonemass, Moder and Yagluth.",new AcceptableValueRange<float>(0f,20f)));
            BroochSway=BakedDefaults.Bind(Config,"Keepsakes","BroochSwayDegrees",3f,new ConfigDescription("Full sprint range for Eikthyr, Elder, Queen and Fader.",new AcceptableValueRange<float>(0f,8f)));
            WalkingHangingSway=BakedDefaults.Bind(Config,"Keepsakes","WalkingHangingSwayDegrees",5f,new ConfigDescription("Walking range for the bottle, egg and finger; 5 restores the old walking motion.",new AcceptableValueRange<float>(0f,12f)));
            WalkingBroochSway=BakedDefaults.Bind(Config,"Keepsakes","WalkingBroochSwayDegrees",0f,new ConfigDescription("Walking range for pinned keepsakes; 0 restores their old fixed walking mount.",new AcceptableValueRange<float>(0f,8f)));
            // The loop binds four entries per keepsake, 28 in all, under keys built from the name.
            // For example, i=2 gives BonemassScale with default 1.25, ShowBonemass, BonemassOffset
            // and BonemassAngles.
            string[] keepsakeNames={"Eikthyr","Elder","Bonemass","Moder","Yagluth","Queen","Fader"};
            for(int i=0;i<7;i++){
                float[] sizes={1f,.9f,1.25f,1.15f,1f,1f,1f};
                KeepsakeSizes[i]=BakedDefaults.Bind(Config,"KeepsakePlacement",keepsakeNames[i]+"Scale",sizes[i],new ConfigDescription("Size relative to the approved model. Restart after changing.",new AcceptableValueRange<float>(.25f,3f)));
                ShowKeepsake[i]=BakedDefaults.Bind(Config,"KeepsakeVisibility","Show"+keepsakeNames[i],true,"Show this boss keepsake when earned. The Keepsakes/Enabled setting turns all keepsakes off.");
                KeepsakeOffsets[i]=BakedDefaults.Bind(Config,"KeepsakePlacement",keepsakeNames[i]+"Offset",Vector3.zero,"Extra position in pack space: X right, Y up, negative Z outward from the pack. Metres.");
                KeepsakeAngles[i]=BakedDefaults.Bind(Config,"KeepsakePlacement",keepsakeNames[i]+"Angles",Vector3.zero,"Extra pitch, yaw and roll in degrees, relative to the existing mounting angle.");
            }
            // AcceptableValueList allows only the listed values, unlike the ranges used for the
            // float entries.
            KeepsakeTexturePixelSize=BakedDefaults.Bind(Config,"Appearance","KeepsakeTexturePixelSize",8,new ConfigDescription("Pixel block size for the five new keepsakes. 8 uses a coarse 16x16 tile; 4 restores the previous 32x32 tile. Restart after changing.",new AcceptableValueList<int>(1,2,4,8,16)));
            Sway=BakedDefaults.Bind(Config,"Motion","EquipmentSway",true,"Allow each stowed weapon/shield its own damped sway.");
            PreventPackClipping=BakedDefaults.Bind(Config,"Motion","PreventPackClipping",true,"Constrain sway against an approximate pack envelope, allowing intentional neutral handle overlap. Cosmetic only.");
            TexturePixelSize=BakedDefaults.Bind(Config,"Appearance","TexturePixelSize",4,new ConfigDescription("Texture pixel width relative to the original: 4 gives a coarser 32x32 texture. Restart after changing.",new AcceptableValueList<int>(1,2,4,8)));
            SprintMotionMultiplier=BakedDefaults.Bind(Config,"Motion","SprintMotionMultiplier",1.8f,new ConfigDescription("Smoothly increase pack, bedroll and gear motion while sprinting.",new AcceptableValueRange<float>(1f,3f)));
            Scale=BakedDefaults.Bind(
                Config,"Placement","BackpackScale",1.25f,new ConfigDescription("Backpack size.",new AcceptableValueRange<float>(.5f,1.5f)));
            PackOffset=BakedDefaults.Bind(Config,"Placement","BackpackOffset",new Vector3(0f,.87f,-.32f),"Neutral model origin in player space, in meters. X right, Y up, Z forward.");
            WeaponOffset=BakedDefaults.Bind(Config,"Placement","WeaponOffset",Vector3.zero,"Extra offset for all right-side weapons, in backpack space.");
            BucklerOffset=BakedDefaults.Bind(Config,"Placement","BucklerOffset",Vector3.zero,"Extra offset for left-side bucklers.");
            ShieldOffset=BakedDefaults.Bind(Config,"Placement","ShieldOffset",Vector3.zero,"Extra offset for rear-mounted larger/tower shields.");
            // Angle binds the three sway limits under Motion with a 0 to 15 degree range.
            // GearPlacementConfig then binds its own entries on the same file, and Config.Save
            // writes everything bound so far.
            BucklerNames=BakedDefaults.Bind(Config,"Placement","ExtraBucklerPrefabs","","Comma-separated custom shield prefab names to treat as bucklers; vanilla names containing Buckler are automatic."); WeaponSway=Angle("WeaponSwayDegrees",7f);ShieldSway=Angle("LargeShieldSwayDegrees",4f);BucklerSway=Angle("BucklerSwayDegrees",6f); GearPlacement=new GearPlacementConfig(Config); Config.Save();
            TurnLag=BakedDefaults.Bind(Config,"Motion","TurnLag",.012f,new ConfigDescription("Degrees of gear lag per degree/second of player turning, within the sway limit.",new AcceptableValueRange<float>(0f,.05f)));
            try{
                // The portable-equipment harmony is separate from the main visual harmony, so it must not wait for visual setup.
                portableDataHarmony=new Harmony("OctoPack.PortableData");
                PortablePacks.InstallData(portableDataHarmony);
                PackArmorStand.InstallData(portableDataHarmony);
            }catch(Exception e){
                // On failure the partly applied patches are removed and the field is nulled, so
                // OnDestroy skips this group.
                portableDataHarmony?.UnpatchSelf();portableDataHarmony=null;
                Logger.LogError("Portable pack persistence hooks failed: "+e);
            }
            // A headless server returns here, so none of the client hooks below are installed and
            // Update returns at once.
            if(Application.isBatchMode){
                Logger.LogInfo("Portable pack persistence ready; client visuals and inventory controls are disabled on headless servers.");
                return;
            }
            // Initialized before any visual hooks are installed, and it runs even if every later
            // Harmony group fails.
            GearMountEditor.Initialize(this);
            try{
                // The crafting search gets its own try block, so a failure here leaves the swamp
                // key and visual hooks free to install.
                searchHarmony=new Harmony("OctoPack.CraftingSearch");
                CraftingSearch.Patch(searchHarmony);
            }catch(Exception e){
                searchHarmony?.UnpatchSelf();searchHarmony=null;
                Logger.LogError("Crafting search could not initialize: "+e);
            }
            try{
                // If this group fails, keyHarmony stays null and Update never calls
                // SwampKeyUnlock.Tick.
                keyHarmony=new Harmony("OctoPack.SwampKey");
                SwampKeyUnlock.Patch(keyHarmony);
            }catch(Exception e){
                keyHarmony?.UnpatchSelf();keyHarmony=null;
                Logger.LogError("Swamp Key binding disabled because its hooks could not initialize: "+e);
            }
            try{
                // Both postfixes must apply before visualHooksReady is set. If the second patch
                // throws, the outer catch unpatches the first and the flag stays false.
                harmony=new Harmony("OctoPack");
                // AfterVisuals runs after every VisEquipment.UpdateVisuals call, so rigs are
                // created or removed as equipment changes.
                harmony.Patch(AccessTools.Method(typeof(VisEquipment),"UpdateVisuals"),postfix:new HarmonyMethod(typeof(BackpackPlugin),nameof(AfterVisuals)));
                // AfterBackItem runs after vanilla attaches a stowed item, so the rig can take
                // that object over and mount it.
                harmony.Patch(AccessTools.Method(typeof(VisEquipment),"AttachBackItem"),postfix:new HarmonyMethod(typeof(BackpackPlugin),nameof(AfterBackItem)));
                visualHooksReady=true;
                Logger.LogInfo("Client backpack hooks ready. Model will load when a player visual is available.");
                try{
                    // Nested inside the visual try, so inventory features install only when the
                    // visual hooks did. Their own catch lets a failure here leave the visuals
                    // running.
                    inventoryHarmony=new Harmony("OctoPack.Inventory");
                    BackpackInventory.Patch(inventoryHarmony);
                    PortablePacks.Install(inventoryHarmony,Config);
                    PackArmorStand.Install(inventoryHarmony);
                    Logger.LogInfo("Inventory hooks ready: equipped pack items; 4 base slots/+100 carry; first upgrade +2/+42, then +3/+43, capped at 24/+400; EquipmentAndQuickSlots="+EquipmentSlotsBridge.Present);
                }catch(Exception e){
                    inventoryHarmony?.UnpatchSelf();inventoryHarmony=null;
                    Logger.LogError("Backpack inventory initialization failed; visual hooks remain active: "+e);
                }
            }catch(Exception e){
                harmony?.UnpatchSelf();
                Logger.LogError("Backpack initialization failed; vanilla equipment retained: "+e);
            }
        }
        void Update(){
            // Every tick below is client work, and on a headless server none of the client hooks
            // exist.
            if(Application.isBatchMode)return;
            try{
                // The reload shortcut is ignored while the console, chat or a text field has
                // focus, so typing the key does not reload the file.
                if(EnableConfigReload.Value&&ReloadConfigKey.Value.IsDown()
                   &&!Console.IsVisible()&&!(Chat.instance&&Chat.instance.HasFocus())&&!TextInput.IsVisible()){
                    Config.Reload();Logger.LogInfo("Backpack configuration reloaded.");
                }
                // These helpers are ticked every frame whether or not the visual or inventory
                // hooks installed.
                PerformanceProbe.Tick();
                SurfaceNormals.Tick();
                GearPlacement.Discover();GearMountEditor.Tick();
                // Pack item, backpack inventory and portable pack ticks run only while the
                // inventory group is installed.
                if(inventoryHarmony!=null){
                    PackItems.Tick();BackpackInventory.Tick();PortablePacks.Tick();
                }
                // The toggle needs a local player and no console, chat, text input, menu,
                // inventory or open map. This keeps the key from firing while typing or while a UI
                // panel owns input.
                if(Player.m_localPlayer&&!Console.IsVisible()&&!(Chat.instance&&Chat.instance.HasFocus())
                   &&!TextInput.IsVisible()&&!Menu.IsVisible()&&!InventoryGui.IsVisible()&&!Minimap.IsOpen()){
                    if(ToggleKey.Value.IsDown()){
                        // The flip is saved at once, so the new state outlives the session.
                        Enabled.Value=!Enabled.Value;Config.Save();
                        // Turning off releases and destroys every BackpackRig in the scene.
                        // Turning on calls Ensure on each VisEquipment that passes ShouldShow,
                        // rather than waiting for its next visual update.
                        if(!Enabled.Value)
                            foreach(var r in FindObjectsByType<BackpackRig>(FindObjectsSortMode.None)){
                                r.Release();Destroy(r);
                            }
                        else
                            foreach(var v in FindObjectsByType<VisEquipment>(FindObjectsSortMode.None))
                                if(ShouldShow(v))Ensure(v);
                        Logger.LogInfo("Backpack "+(Enabled.Value?"enabled":"disabled; vanilla stowed equipment restored"));
                    }
                }
                // Uses the same input guard as the pack toggle, with the cape key check inside the
                // condition. The new cape state is saved and shown as a centre message.
                if(Player.m_localPlayer&&!Console.IsVisible()&&!(Chat.instance&&Chat.instance.HasFocus())
                   &&!TextInput.IsVisible()&&!Menu.IsVisible()&&!InventoryGui.IsVisible()&&!Minimap.IsOpen()
                   &&CapeToggleKey.Value.IsDown()){
                    HideCape.Value=!HideCape.Value;Config.Save();
                    Player.m_localPlayer.Message(MessageHud.MessageType.Center,
                        HideCape.Value?"Cape hidden — effects remain active":"Cape visible");
                }
                // Called every frame with true, even when inventory or key hooks failed.
                BossProgress.Tick(true);
                if(keyHarmony!=null)SwampKeyUnlock.Tick();
            }catch(Exception e){Report(e);}
        }
        ConfigEntry<float> Angle(string name,float value){return BakedDefaults.Bind(Config,"Motion",name,value,new ConfigDescription("Maximum independent sway in degrees.",new AcceptableValueRange<float>(0,15)));}
        /// <summary>
        /// A rig is wanted only for a real player's VisEquipment that is not an armor stand and has
        /// a player component with a pack equipped. Other players also need ShowOnOtherPlayers; the
        /// local player always qualifies.
        /// </summary>
        internal bool ShouldShow(VisEquipment vis){return visualHooksReady&&Enabled.Value&&vis&&vis.m_isPlayer&&!vis.m_isArmorStand&&vis.m_playerComponent&&PackEquipment.Equipped(vis.m_playerComponent)&&(OtherPlayers.Value||vis.m_playerComponent==Player.m_localPlayer);}
        /// <summary>
        /// Ensure also removes rigs: a VisEquipment that no longer passes ShouldShow, for example
        /// after its pack is unequipped, loses its BackpackRig and gets null back.
        /// </summary>
        internal BackpackRig Ensure(VisEquipment vis){
            var rig=vis.GetComponent<BackpackRig>();
            if(!ShouldShow(vis)){ if(rig)Destroy(rig);return null;}
            if(rig)return rig;
            // Asset loading is limited to one try every five seconds. A try at realtime 10 sets
            // the next allowed time to 15, so calls before then return null. If Load throws, the
            // exception goes up to the caller's catch and the next try still waits for that time.
            if(Asset==null){ if(Time.realtimeSinceStartup<nextAssetAttempt)return null;nextAssetAttempt=Time.realtimeSinceStartup+5;Asset=BackpackAsset.Load(vis);Logger.LogInfo("Embedded backpack model loaded using vanilla material: "+Asset.SourceMaterial);}
            rig=vis.gameObject.AddComponent<BackpackRig>();
            // A rig whose Initialize throws is destroyed before rethrowing, so no half-set-up
            // component stays on the player for later calls to find and return.
            try{rig.Initialize(vis,this);return rig;}catch{Destroy(rig);throw;}
        }
        /// <summary>
        /// Cape visibility is ensured before the rig under one catch, so an exception from the cape
        /// step skips the rig for this call and goes to Report.
        /// </summary>
        static void AfterVisuals(VisEquipment __instance){try{CapeVisibility.Ensure(__instance);Instance?.Ensure(__instance);}catch(Exception e){Instance?.Report(e);}}
        /// <summary>
        /// Does nothing when vanilla returned no object. The new object is mounted only when Ensure
        /// yields a rig, passing on the item hash and the hand flag.
        /// </summary>
        static void AfterBackItem(VisEquipment __instance,int hash,bool rightHand,GameObject __result){if(!__result)return;try{var r=Instance?.Ensure(__instance);if(r)r.Mount(__result,hash,rightHand);}catch(Exception e){Instance?.Report(e);}}
        internal void LogPackItem(string text){Logger.LogInfo(text);}
        /// <summary>
        /// Only the first call logs, however many rigs attach cape collision shapes.
        /// </summary>
        internal void LogCapeReady(){
            if(!capeReady){
                capeReady=true;
                Logger.LogInfo("Magica cape collision shapes attached to pack, animated bedroll and stowed gear.");
            }
        }
        internal void LogCapeWarning(string text){
            if(!capeWarning){capeWarning=true;Logger.LogWarning(text);}
        }
        internal void LogMotion(float speed,float bob,float sway){
            // bob is multiplied by 1000 for the log: 0.0125 is printed as 12.5 mm.
            Logger.LogInfo("Motion verified: speed="+speed.ToString("F2")+" m/s, bob="+(bob*1000).ToString("F1")+" mm, bedroll="+sway.ToString("F2")+" degrees.");
        }
        internal void LogApprovedKeepsakes(string shader,int materials,int backMeshes){
            Logger.LogInfo("Approved boss keepsakes loaded: five models, "+materials+" materials; shader="+shader+"; explicit back-face meshes="+backMeshes+".");
        }
        internal void LogBottleShader(string shader){Logger.LogInfo("Bonemass glass/liquid transparency shader: "+shader);}
        internal void LogRigReady(){Logger.LogInfo("Backpack attached with mesh-based equipment mounts and rig-driven bounce/bedroll motion.");}
        /// <summary>
        /// OnDestroy shuts the helpers down before unpatching, restores and removes every
        /// CapeVisibility so capes show again, and clears the published boss progress. It then
        /// unpatches each group, destroys every remaining BackpackRig, and clears Instance only if
        /// it still refers to this plugin.
        /// </summary>
        internal void Report(Exception e){if(loggedError)return;loggedError=true;Logger.LogError("Backpack visual attachment failed: "+e);}        void OnDestroy(){
            PerformanceProbe.Shutdown();GearMountEditor.Shutdown();CraftingSearch.Shutdown();BackpackDrag.Shutdown();
            searchHarmony?.UnpatchSelf();
            foreach(var cape in FindObjectsByType<CapeVisibility>(FindObjectsSortMode.None)){
                cape.Restore();Destroy(cape);
            }
            BossProgress.ClearPublished();PackItems.Dispose();harmony?.UnpatchSelf();inventoryHarmony?.UnpatchSelf();keyHarmony?.UnpatchSelf();
            portableDataHarmony?.UnpatchSelf();
            foreach(BackpackRig r in FindObjectsByType<BackpackRig>(FindObjectsSortMode.None))Destroy(r);
            if(Instance==this)Instance=null;
        }    }
}
