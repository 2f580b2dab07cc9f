/*
 * Declares the state shared by every part of the partial Game1 class, sets the content root, adds
 * gamer services, and tracks the signed-in gamer. The fields cover graphics, input from two
 * controllers, a network session with a reusable packet reader and writer, scores, and level
 * object arrays. They also cover sounds, sprites, and the menu, message and timed-screen objects
 * that makeMenus fills. The constructor creates the graphics manager and adds the
 * GamerServicesComponent. Initialize runs the base setup, then subscribes to
 * SignedInGamer.SignedIn to store each gamer and request its profile asynchronously.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

namespace mduel
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Created in the constructor, as XNA expects for GraphicsDeviceManager, so the graphics
        /// device exists by the time Initialize runs.
        /// </summary>
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        SpriteFont font;
        PrimitiveBatch pb;

        //gamer data
        Gamer aGamer;
        /// <summary>
        /// Set by the asynchronous profile callback in Initialize. It is null until that callback
        /// has run and is replaced on each later sign-in.
        /// </summary>
        GamerProfile aGamerProfile;

        //netowrk variables
        PacketWriter packetWriter = new PacketWriter();
        /// <summary>
        /// One reader and one writer are created with the instance and reused, instead of being
        /// built per packet.
        /// </summary>
        PacketReader packetReader = new PacketReader();
        NetworkSession networkSession;

        //input
        GamePadState curState1;
        GamePadState preState1;
        GamePadState curState2;
        GamePadState preState2;
        PlayerIndex primary;
        PlayerIndex secondary;
        /// <summary>
        /// Both found flags start false. primary and secondary keep PlayerIndex's default,
        /// PlayerIndex.One, until they are assigned.
        /// </summary>
        bool primaryFound = false;
        bool secondaryFound = false;

        //pc debug
        bool fdeath = false;
        int count = 0;
        /// <summary>
        /// A single Random, seeded from the clock when Game1 is constructed, shared by every caller
        /// that draws from it.
        /// </summary>
        Random rnd = new Random();

        //common variables
        bool gameOn = false;
        bool timedMenu = false;
        bool  startScreenRun = false;
        bool messageActive = false;
        bool paused = false;
        bool recheck = false;
        bool lowGrav = false;
        bool noRopes = false;
        bool flamingMarsh = false;
        bool noMarsh = false;
        bool swapOn = false;
        bool firstPacket = false;

        /// <summary>
        /// makeMenus reads both values for every menu, message and timed-screen layout, so they
        /// must be set before it runs. Both start at 0.
        /// </summary>
        int screenW;
        int screenH;
        float ply1Vib = 0.0f;
        float ply2Vib = 0.0f;
        int timedMenuTime = 0;

        //score
        int plyr1Score = 0;
        int plyr2Score = 0;
        //rounds
        int ply1Rounds = 0;
        int ply2Rounds = 0;
        string errorMessage = ""; 
        string profile1 = "";
        string profile2 = "";
        string dbgString = "";

        //models
        GameObject bull01;
        GameObject bull02;
        GameObject splash01;
        GameObject splash02;
        GameObject controllerScreen;

        //arrays
        int numbplats = 70;
        /// <summary>
        /// These counts repeat the literal array sizes below (70, 22 and 6). Changing a size means
        /// updating the count and the matching array allocations together.
        /// </summary>
        int numbBotPlats = 22;
        int numbRopes = 6;
        GameObject[] platArray = new GameObject[70];
        GameObject[] platColArray = new GameObject[70];
        GameObject[] bottomPlatArray = new GameObject[22];
        GameObject[] bottomPlatColArray = new GameObject[22];
        GameObject[] ropeArray = new GameObject[6];
        GameObject[] ropeTopArray = new GameObject[6];
        GameObject[] ropeBottomArray = new GameObject[6];
        waterPoint[] waterArray = new waterPoint[100];
        bubble[] bubbleArray = new bubble[3];
        animSprite[] floaters = new animSprite[8];
        Texture2D[] floatTexs = new Texture2D[4];
        Texture2D[] floatFlameTexs = new Texture2D[5];
        bubble[] menuBubbles = new bubble[18];
        /// <summary>
        /// Allocated with 25 slots, so bubbleNames.Length is always 25 where makeMenus sizes
        /// bubbleList and bubbleSelect by it. bubbleNamesNice and bubbleOnOff have the same size,
        /// and the trial block in makeMenus writes up to index 24.
        /// </summary>
        string[] bubbleNames = new string[25];
        string[] bubbleNamesNice = new string[25];
        bool[] bubbleOnOff = new bool[25];
        /// <summary>
        /// makeMenus stores main in slot 0 and fills no other slot.
        /// </summary>
        menu[] activeMenuArray = new menu[18];
        /// <summary>
        /// 32 slots, filled as 0 through 31 by makeMenus, so the size and the highest index must
        /// stay in step.
        /// </summary>
        message[] allMessageArray = new message[32];
        /// <summary>
        /// Three slots, holding vs, score and winner.
        /// </summary>
        timedScreen[] allTimedScreens = new timedScreen[3];

        //sounds
        SoundEffect laserSound;
        SoundEffect deadSound; 
        SoundEffect jumpBootSound;
        SoundEffect grenadeSound;
        SoundEffect nukeSound;
        SoundEffect sheildSound;
        SoundEffect menuMoveSound;
        SoundEffect platKillSound;
        SoundEffect bubblePop;
        SoundEffect mineBeep;
        SoundEffect tntFuse;
        SoundEffect bubbleSpawnSound;
        SoundEffect transportSound;
        SoundEffect iceSound;
        SoundEffect airSound;
        SoundEffect invisSound;
        SoundEffect visSound;
        SoundEffect parachuteSound;
        SoundEffect swapSound;
        SoundEffect killSound;
        SoundEffect raySound;
        SoundEffect splashSound;
        SoundEffect menuASound;
        SoundEffect menuBSound;
        SoundEffect background01;
        SoundEffect background02;
        SoundEffect background03;
        SoundEffect background04;
        SoundEffect background05;
        SoundEffect background06;
        SoundEffect background07;
        SoundEffect menuMusic;

        /// <summary>
        /// Each instance field sits beside a SoundEffect of the same name. An instance can be
        /// paused, stopped or looped after it starts, which a one-off SoundEffect.Play call cannot.
        /// </summary>
        SoundEffectInstance laserSoundI;
        SoundEffectInstance deadSoundI;
        SoundEffectInstance jumpBootSoundI;
        SoundEffectInstance grenadeSoundI;
        SoundEffectInstance nukeSoundI;
        SoundEffectInstance sheildSoundI;
        SoundEffectInstance menuMoveSoundI;
        SoundEffectInstance platKillSoundI;
        SoundEffectInstance bubblePopI;
        SoundEffectInstance mineBeepI;
        SoundEffectInstance tntFuseI;
        SoundEffectInstance bubbleSpawnSoundI;
        SoundEffectInstance transportSoundI;
        SoundEffectInstance iceSoundI;
        SoundEffectInstance airSoundI;
        SoundEffectInstance invisSoundI;
        SoundEffectInstance visSoundI;
        SoundEffectInstance parachuteSoundI;
        SoundEffectInstance swapSoundI;
        SoundEffectInstance killSoundI;
        SoundEffectInstance raySoundI;
        SoundEffectInstance splashSoundI;
        SoundEffectInstance menuASoundI;
        SoundEffectInstance menuBSoundI;
        SoundEffectInstance backSoundInstance01;
        SoundEffectInstance backSoundInstance02;
        SoundEffectInstance backSoundInstance03;
        SoundEffectInstance backSoundInstance04;
        SoundEffectInstance backSoundInstance05;
        SoundEffectInstance backSoundInstance06;
        SoundEffectInstance backSoundInstance07;
        SoundEffectInstance menuMusicInstance;
        /// <summary>
        /// Seven slots, one for each background track field above.
        /// </summary>
        SoundEffectInstance[] backgroundArray = new SoundEffectInstance[7];

        //players
        player player1;
        player player2;
        player fp1;
        player fp2;
        player fp3;
        Color[] pColors = new Color[7];
        Color color1;
        Color color2;
        int p1Mod;
        int p2Mod;
        int pLMod;
        int pCMod;
        int pHMod;
        int p1Col;
        int p2Col;
        int pLCol;
        int pCCol;
        int pHCol;

        //attacks
        animSprite p1grenade;
        animSprite p1puck;
        animSprite p1mine;
        animSprite p1missle;
        animSprite p1missle02;
        animSprite p1missle03;
        animSprite p1sparkle;
        animSprite p1lightning;
        animSprite p2grenade;
        animSprite p2puck;
        animSprite p2mine;
        animSprite p2missle;
        animSprite p2missle02;
        animSprite p2missle03;
        animSprite p2sparkle;
        animSprite p2lightning;
        singleAnim playerVic;
        singleAnim playerDeath;
        singleAnim playerFDeath;
        singleAnim p1explosion;
        singleAnim p1explosion02;
        singleAnim p1explosion03;
        singleAnim p1puff;
        singleAnim p1tnt;
        singleAnim p1abkill;
        singleAnim p2explosion;
        singleAnim p2explosion02;
        singleAnim p2explosion03;
        singleAnim p2puff;
        singleAnim p2tnt;
        singleAnim p2abkill;
        singleAnim bPop01;
        singleAnim bPop02;
        singleAnim bPop03;
        singleAnim nukeWhite;
        singleAnim poof01;
        singleAnim poof02;
        singleAnim poof03;
        singleAnim swapEffect;

        //weapons
        animSprite wandL;
        animSprite wandT;
        animSprite wandR;
        singlePlayerAnim p1parachute;
        singlePlayerAnim p2parachute;
        
        //powers
        singlePlayerAnim p1shield;
        singlePlayerAnim p2shield;
        singlePlayerAnim p1ice;
        singlePlayerAnim p2ice;

        //bubbles
        bubble ply1Has;
        bubble ply2Has;
        animSprite select;

        //easter eggs
        animSprite hopper01;
        animSprite hopper02;
        animSprite hopper03;
        animSprite easter01;

        //textures
        Texture2D debug;
        Texture2D blanks;
        Texture2D bubbleBlock;

        //background color
        Color charcoal = new Color(50, 50, 50);

        //menus and messages
        menu main;
        menu pause;
        menu leaders;
        menu options;
        menu pOptions;
        menu instructions;
        menu settings;
        menu credits;
        menu about;
        menu gameType;
        menu lobby;
        menu activeGames;
        menu localGameLobby;
        menu bubbleSelect;
        menu enviroMod;
        menu controlls;
        menu bubbleList;
        menu bigUpsell;
        menu tutMenu01;
        menu tutMenu02;
        menu tutMenu03;
        menu tutMenu04;
        menu tutMenu05;
        menu scrolltest;
        message exitConfirm;
        message quitConfirm;
        message networkLost;
        message cancel;
        message quitConfirmSingle;
        message controller2;
        message lostController;
        message noGames;
        message mpQuit;
        message trial;
        message upsell;
        message search;
        message gunInfo;
        message lightningInfo;
        message grenadeInfo;
        message mineInfo;
        message puckInfo;
        message airStrikeInfo;
        message tntInfo;
        message parachuteInfo;
        message shieldInfo;
        message transportInfo;
        message invisInfo;
        message abkillInfo;
        message jumpInfo;
        message landKillInfo;
        message nukeInfo;
        message skullInfo;
        message iceInfo;
        message abilityStealInfo;
        message gameGone;
        message noQuick;
        timedScreen vs;
        timedScreen score;
        timedScreen winner;

        //music and sound
        bool musicOn = true;
        bool soundOn = true;
        /// <summary>
        /// XNA volumes run from 0.0 to 1.0, so both start at 0.3 of full. They are stored as
        /// double, so they need an explicit float conversion wherever an XNA volume takes a float.
        /// </summary>
        double soundVol = 0.3;
        double musicVol = 0.3;

        //gravity
        Vector2 gravity = new Vector2(0, 0.5f);

        /// <summary>
        /// Constructor
        /// </summary>
        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            // Content.Load calls, such as those for "title", "credits" and the tutorial images in
            // makeMenus, look up asset names under this folder.
            Content.RootDirectory = "Content";
            // The GamerServicesComponent must be present for Guide.IsTrialMode, which makeMenus
            // checks, and for SignedInGamer events.
            Components.Add(
                new GamerServicesComponent(this));
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            // Runs first: XNA's base Initialize initializes components and then calls LoadContent.
            // Content and gamer services are therefore set up before the sign-in handler is
            // attached.
            base.Initialize();

            // The handler runs on every sign-in, and each call overwrites aGamer, so after several
            // sign-ins it holds the latest one.
            SignedInGamer.SignedIn += new EventHandler<SignedInEventArgs>(
                delegate(object o, SignedInEventArgs e)
                {
                    aGamer = e.Gamer;
                    // Starts an asynchronous profile request and returns at once; aGamerProfile is
                    // set later in the callback. The state argument is null.
                    aGamer.BeginGetProfile(
                        result =>
                        {
                            // Completes the request on the same e.Gamer, captured by the closure.
                            // If two sign-ins overlap, whichever callback finishes last sets the
                            // field.
                            aGamerProfile = e.Gamer.EndGetProfile(result);
                        }, null);
                }
            );
        }

    }
}
