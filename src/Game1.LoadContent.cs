/*
 * Prepares everything the game draws and plays before the first frame. It reads the viewport size
 * and creates one Random, then loads the font, sounds and textures through the ContentManager and
 * wraps each sound in a single SoundEffectInstance with a fixed volume. It builds the splash and
 * menu objects, the effect, weapon and player objects for two players, and three static figures.
 * It fills the bubble name tables and their on/off flags, then lays out platforms with random
 * textures, one-pixel strips, ropes and a row of water points. The order matters: the viewport
 * size and the Random must exist before the layout code that reads them. The method ends by
 * calling StartScreen when startScreenRun is false.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;

namespace mduel
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// The framework calls this during startup, once the graphics device exists. The rest of
        /// the class reads the fields filled here, so a new field must be assigned before any code
        /// that uses it. An asset name missing from the content project makes Content.Load throw,
        /// which stops startup at that line.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);

            font = Content.Load<SpriteFont>("SpriteFont2");

            profile1 = "profile1";

            color1 = Color.LightSteelBlue;
            color2 = Color.Orange;

            // pColors needs at least seven slots. The colour indexes set further down pick from
            // it: index 0 gives Gray, 3 gives Yellow and 5 gives Red.
            pColors[0] = Color.Gray;
            pColors[1] = Color.RoyalBlue;
            pColors[2] = Color.LawnGreen;
            pColors[3] = Color.Yellow;
            pColors[4] = Color.Peru;
            pColors[5] = Color.Red;
            pColors[6] = Color.DarkViolet;

            // The viewport size is read before any object is built because the splash, wand,
            // platform, rope, bubble and water layouts all compute positions or sizes from screenW
            // and screenH. Moving these two lines lower would lay those objects out from whatever
            // the fields held before.
            screenW = graphics.GraphicsDevice.Viewport.Width;
            screenH = graphics.GraphicsDevice.Viewport.Height;

            // This one unseeded Random serves both platform loops below, so it must be created
            // before them.
            rnd = new Random();

            // These loop tracks and the menu music are only loaded here; their playable instances
            // are created further down. The seventh field takes the asset gamemix10.
            background01 = Content.Load<SoundEffect>("gamemix1");
            background02 = Content.Load<SoundEffect>("gamemix2");
            background03 = Content.Load<SoundEffect>("gamemix3");
            background04 = Content.Load<SoundEffect>("gamemix4");
            background05 = Content.Load<SoundEffect>("gamemix5");
            background06 = Content.Load<SoundEffect>("gamemix6");
            background07 = Content.Load<SoundEffect>("gamemix10");
            menuMusic = Content.Load<SoundEffect>("Mmenu");

            // Every effect below follows the same three steps: load the SoundEffect, create one
            // SoundEffectInstance, set it to 0.5. Because only one instance exists per effect,
            // every later trigger of that effect goes through the same voice instead of a fresh
            // one.
            laserSound = Content.Load<SoundEffect>("laser_Shoot");
            laserSoundI = laserSound.CreateInstance();
            laserSoundI.Volume = 0.5f;
            deadSound = Content.Load<SoundEffect>("Dead");
            deadSoundI = deadSound.CreateInstance();
            deadSoundI.Volume = 0.5f;
            jumpBootSound = Content.Load<SoundEffect>("Jumpboots");
            jumpBootSoundI = jumpBootSound.CreateInstance();
            jumpBootSoundI.Volume = 0.5f;
            grenadeSound = Content.Load<SoundEffect>("grenade");
            grenadeSoundI = grenadeSound.CreateInstance();
            grenadeSoundI.Volume = 0.5f;
            nukeSound = Content.Load<SoundEffect>("Nuke");
            nukeSoundI = nukeSound.CreateInstance();
            nukeSoundI.Volume = 0.5f;
            platKillSound = Content.Load<SoundEffect>("platform kill");
            platKillSoundI = platKillSound.CreateInstance();
            platKillSoundI.Volume = 0.5f;
            sheildSound = Content.Load<SoundEffect>("ShieldWAV");
            sheildSoundI = sheildSound.CreateInstance();
            sheildSoundI.Volume = 0.5f;
            menuMoveSound = Content.Load<SoundEffect>("menuarrows");
            menuMoveSoundI = menuMoveSound.CreateInstance();
            menuMoveSoundI.Volume = 0.5f;
            menuASound = Content.Load<SoundEffect>("menuabutton");
            menuASoundI = menuASound.CreateInstance();
            menuASoundI.Volume = 0.5f;
            menuBSound = Content.Load<SoundEffect>("menubbutton");
            menuBSoundI = menuBSound.CreateInstance();
            menuBSoundI.Volume = 0.5f;
            bubblePop = Content.Load<SoundEffect>("BubblePop");
            bubblePopI = bubblePop.CreateInstance();
            bubblePopI.Volume = 0.5f;
            bubbleSpawnSound = Content.Load<SoundEffect>("bubbleSpawn");
            bubbleSpawnSoundI = bubbleSpawnSound.CreateInstance();
            bubbleSpawnSoundI.Volume = 0.5f;
            mineBeep = Content.Load<SoundEffect>("mineBeep");
            mineBeepI = mineBeep.CreateInstance();
            mineBeepI.Volume = 0.5f;
            tntFuse = Content.Load<SoundEffect>("tntFuse");
            tntFuseI = tntFuse.CreateInstance();
            tntFuseI.Volume = 0.5f;
            transportSound = Content.Load<SoundEffect>("transporter");
            transportSoundI = transportSound.CreateInstance();
            transportSoundI.Volume = 0.5f;
            iceSound = Content.Load<SoundEffect>("iceBreak");
            iceSoundI = iceSound.CreateInstance();
            iceSoundI.Volume = 0.5f;
            airSound = Content.Load<SoundEffect>("aircraft");
            airSoundI = airSound.CreateInstance();
            airSoundI.Volume = 0.5f;
            invisSound = Content.Load<SoundEffect>("invisibility");
            invisSoundI = invisSound.CreateInstance();
            invisSoundI.Volume = 0.5f;
            visSound = Content.Load<SoundEffect>("visible");
            visSoundI = visSound.CreateInstance();
            visSoundI.Volume = 0.5f;
            parachuteSound = Content.Load<SoundEffect>("parachuteS");
            parachuteSoundI = parachuteSound.CreateInstance();
            parachuteSoundI.Volume = 0.5f;
            killSound = Content.Load<SoundEffect>("abilityloss");
            killSoundI = killSound.CreateInstance();
            killSoundI.Volume = 0.5f;
            swapSound = Content.Load<SoundEffect>("abilityswap");
            swapSoundI = swapSound.CreateInstance();
            swapSoundI.Volume = 0.5f;
            raySound = Content.Load<SoundEffect>("deathRay");
            raySoundI = raySound.CreateInstance();
            raySoundI.Volume = 0.5f;
            // The field name and the asset name differ here (splashSound loads Mdeath), so search
            // by asset name when replacing the file.
            splashSound = Content.Load<SoundEffect>("Mdeath");
            splashSoundI = splashSound.CreateInstance();
            splashSoundI.Volume = 0.5f;

            // The background instances are gathered into backgroundArray just below, so looping
            // and volume are set in one loop instead of seven repeated blocks.
            backSoundInstance01 = background01.CreateInstance();
            backSoundInstance02 = background02.CreateInstance();
            backSoundInstance03 = background03.CreateInstance();
            backSoundInstance04 = background04.CreateInstance();
            backSoundInstance05 = background05.CreateInstance();
            backSoundInstance06 = background06.CreateInstance();
            backSoundInstance07 = background07.CreateInstance();
            // The menu music loops at 0.3, the same level the loop below gives the background
            // tracks and lower than the 0.5 of the effects.
            menuMusicInstance = menuMusic.CreateInstance();
            menuMusicInstance.IsLooped = true;
            menuMusicInstance.Volume = 0.3f;
            
            // backgroundArray must have exactly seven slots. Only indexes 0 to 6 are filled, and
            // the loop visits every slot up to Length, so an eighth slot would still be null when
            // its IsLooped is set.
            backgroundArray[0] = backSoundInstance01;
            backgroundArray[1] = backSoundInstance02;
            backgroundArray[2] = backSoundInstance03;
            backgroundArray[3] = backSoundInstance04;
            backgroundArray[4] = backSoundInstance05;
            backgroundArray[5] = backSoundInstance06;
            backgroundArray[6] = backSoundInstance07;
            for (int i = 0; i < backgroundArray.Length; i++)
            {
                backgroundArray[i].IsLooped = true;
                backgroundArray[i].Volume = 0.3f;
                
            }
            // The asset rec is loaded again below as recTex. ContentManager caches by asset name,
            // so both refer to the same Texture2D.
            debug = Content.Load<Texture2D>("rec");
            blanks = Content.Load<Texture2D>("white");
            // Textures held in locals reach the rest of the game only through the objects built
            // from them below. debug, blanks, floatTexs, floatFlameTexs and bubbleBlock are kept
            // in fields.
            Texture2D controller = Content.Load<Texture2D>("controller");
            Texture2D logo02 = Content.Load<Texture2D>("logo02_INV");
            Texture2D title = Content.Load<Texture2D>("title");
            Texture2D menuSelector = Content.Load<Texture2D>("Menumarsh2");
            Texture2D platform01 = Content.Load<Texture2D>("platform01");
            Texture2D platform02 = Content.Load<Texture2D>("platform02");
            Texture2D platform03 = Content.Load<Texture2D>("platform03");
            Texture2D rope = Content.Load<Texture2D>("rope");
            Texture2D ropeTop = Content.Load<Texture2D>("ropeTop");
            Texture2D recTex = Content.Load<Texture2D>("rec");
            Texture2D player2Tex = Content.Load<Texture2D>("Players2");
            Texture2D death = Content.Load<Texture2D>("Defeat");
            Texture2D fDeath = Content.Load<Texture2D>("Fdeath2");
            Texture2D vicTex = Content.Load<Texture2D>("Dances");
            Texture2D nukeWhiteTex = Content.Load<Texture2D>("nukeWhite");
            Texture2D wandTex = Content.Load<Texture2D>("LBubbleWand");
            Texture2D poofTex = Content.Load<Texture2D>("BubblePoof");
            Texture2D popTex = Content.Load<Texture2D>("bubblePopI");
            Texture2D transTex = Content.Load<Texture2D>("bubbleTrans");
            Texture2D hopperTex = Content.Load<Texture2D>("hopper");
            Texture2D easterTex = Content.Load<Texture2D>("easter01");

            // floatTexs needs at least four slots and floatFlameTexs at least five. The two lists
            // are not parallel by index: the flame set has a Peep entry and a fifth texture, and
            // GrahamChoc has no flame counterpart.
            floatTexs[0] = Content.Load<Texture2D>("FloaterChoc");
            floatTexs[1] = Content.Load<Texture2D>("FloaterGraham");
            floatTexs[2] = Content.Load<Texture2D>("FloaterGrahamChoc");
            floatTexs[3] = Content.Load<Texture2D>("FloaterMarshm");

            floatFlameTexs[0] = Content.Load<Texture2D>("FloaterChocFlm");
            floatFlameTexs[1] = Content.Load<Texture2D>("FloaterGrahamFlm");
            floatFlameTexs[2] = Content.Load<Texture2D>("FloaterMarshmFlm");
            floatFlameTexs[3] = Content.Load<Texture2D>("FloaterPeepFlm");
            floatFlameTexs[4] = Content.Load<Texture2D>("FlamingFlame");

            // bubbleBlock is kept in a field because every bubble built below, including the two
            // held-ability displays, uses it.
            bubbleBlock = Content.Load<Texture2D>("Bubbleblock");

            Texture2D bullTex = Content.Load<Texture2D>("lasershot");
            Texture2D blank = Content.Load<Texture2D>("blank");
            Texture2D grenadeTex = Content.Load<Texture2D>("nade");
            Texture2D tntTex = Content.Load<Texture2D>("Dynamite");
            Texture2D puckTex = Content.Load<Texture2D>("puck");
            Texture2D missleTex = Content.Load<Texture2D>("missle");
            Texture2D expTex = Content.Load<Texture2D>("exp");
            Texture2D puffTex = Content.Load<Texture2D>("PoofShroom");
            Texture2D parachuteTex = Content.Load<Texture2D>("parachute");
            Texture2D shieldTex = Content.Load<Texture2D>("shield");
            Texture2D abKillTex = Content.Load<Texture2D>("abKill");
            Texture2D freezeTex = Content.Load<Texture2D>("freeze");
            Texture2D sparkleTex = Content.Load<Texture2D>("sparkle");
            Texture2D lightTex = Content.Load<Texture2D>("Lightning bolts");

            // The second vector subtracts half of the first vector's x (100 of 200) from the
            // screen centre. On an 800 by 480 viewport that gives x = 300 and y = 240 - 132 = 108.
            splash01 =
                new GameObject("splash01", logo02, new Vector2(200, 175), new Vector2(screenW / 2 - 100, screenH / 2 - 132));

            // Same centring rule with 220 as half of 440. On 800 by 480 this gives (180, 190).
            splash02 =
                new GameObject("splash02", title, new Vector2(440, 100), new Vector2(screenW / 2 - 220, screenH / 2 - 50));

            // The selector starts at (-100, 100), left of the viewport's x range, as most effect
            // and weapon objects below do. It stays out of view until its position changes.
            select =
                new animSprite("Selector", "none", menuSelector, 2, new Vector2(-100, 100), 14, 16);
            select.setAnimProp(5, 2);

            controllerScreen =
                new GameObject("cntrlScreen", controller, new Vector2(350, 250), new Vector2(screenW / 2 - 175, screenH / 2 - 60));

            // Unlike the other effects, nukeWhite starts at the origin, (0, 0), rather than left
            // of the screen.
            nukeWhite =
                new singleAnim("nukeScreen", "nukewhite", nukeWhiteTex, 500, new Vector2(0, 0), 10, 10);
            nukeWhite.setAnimProp(10, 1);

            // The three wands share one texture and sit 10 pixels in from the left, right and top
            // edges, each centred along its edge. The rotations set after easter01 turn the right
            // wand by pi and the top wand by pi/2.
            wandL =
                new animSprite("wandL", "bubble", wandTex, 1, new Vector2(10, screenH / 2), 60, 60);
            wandL.setAnimProp(3, 1);

            wandR =
                new animSprite("wandR", "bubble", wandTex, 1, new Vector2(screenW - 10, screenH / 2), 60, 60);
            wandR.setAnimProp(3, 1);

            wandT =
                new animSprite("wandT", "bubble", wandTex, 1, new Vector2(screenW / 2, 10), 60, 60);
            wandT.setAnimProp(3, 1);

            // Each poof, pop and hopper copy is a separate object with its own position, so the
            // three of each kind can be placed independently.
            poof01 =
                new singleAnim("poof01", "none", poofTex, 1, new Vector2(-100, 100), 50, 50);
            poof01.setAnimProp(7, .75f);

            poof02 =
                new singleAnim("poof02", "none", poofTex, 1, new Vector2(-100, 100), 50, 50);
            poof02.setAnimProp(7, .75f);

            poof03 =
                new singleAnim("poof03", "none", poofTex, 1, new Vector2(-100, 100), 50, 50);
            poof03.setAnimProp(7, .75f);

            bPop01 =
                new singleAnim("bPop01", "none", popTex, 1, new Vector2(-100, 100), 45, 45);
            bPop01.setAnimProp(5, .5f);

            bPop02 =
                new singleAnim("bPop02", "none", popTex, 1, new Vector2(-100, 100), 45, 45);
            bPop02.setAnimProp(5, .5f);

            bPop03 =
                new singleAnim("bPop03", "none", popTex, 1, new Vector2(-100, 100), 45, 45);
            bPop03.setAnimProp(5, .5f);

            hopper01 =
                new animSprite("hop01", "kill", hopperTex, 1, new Vector2(-100, 100), 50, 50);
            hopper01.setAnimProp(14, .5f);

            hopper02 =
                new animSprite("hop02", "kill", hopperTex, 1, new Vector2(-100, 100), 50, 50);
            hopper02.setAnimProp(14, .5f);

            hopper03 =
                new animSprite("hop03", "kill", hopperTex, 1, new Vector2(-100, 100), 50, 50);
            hopper03.setAnimProp(14, .5f);

            swapEffect =
                new singleAnim("bubTrans", "none", transTex, 1, new Vector2(-100, 100), 45, 45);
            swapEffect.setAnimProp(5, 1f);

            easter01 =
                new animSprite("easter01", "none", easterTex, 2, new Vector2(screenW / 2 - 20, screenH / 2), 40, 150);
            easter01.setAnimProp(17, 2f);

            // The angles are in radians: pi is a half turn and pi/2 a quarter turn. They are
            // applied once here, before anything is drawn.
            wandR.setRotation((float)Math.PI);
            wandT.setRotation((float)Math.PI / 2);

            // These indexes select from pColors: 0 for player1 and fp1, 3 for player2 and fp2, and
            // 5 for fp3. Color is a struct, so each constructor receives a copy, and later writes
            // to pColors do not reach those arguments.
            p1Col = 0;
            p2Col = 3;
            pLCol = 5;
            
            // fp3 is built like a playing figure but marked isStatic. pLMod records the model
            // passed to setModel, so the two must be changed together.
            fp3 =
                new player("player1", player2Tex, pColors[pLCol], new Vector2(35, 50),
                new Vector2(537, 275), new Vector2(-10, 0), new Vector2(14, 10), screenW);
            
            fp3.setModel(1);
            pLMod = 1;
            fp3.isStatic = true;

            // The death, fall-death and victory animations are single shared objects placed left
            // of the screen, each with its own frame count and rate passed to setAnimProp.
            playerDeath = new singleAnim("death", "none", death, 1.5f, new Vector2(-100, 100), 40, 50);
            playerDeath.setAnimProp(6, 1.5f);

            playerFDeath = new singleAnim("fDeath", "none", fDeath, 1.5f, new Vector2(-100, 100), 40, 50);
            playerFDeath.setAnimProp(6, 2);
            
            playerVic = new singleAnim("vic", "none", vicTex, 1.5f, new Vector2(-100, 100), 40, 50);
            playerVic.setAnimProp(21, 1.25f);

            // player1 starts at (120, 350) and player2, further down, at (675, 350). Both take
            // screenW as their last argument.
            player1 =
                new player("player1", player2Tex, pColors[p1Col], new Vector2(35, 50),
                new Vector2(120, 350), new Vector2(-10, 0), new Vector2(14, 10), screenW);

            fp1 =
                new player("player1", player2Tex, pColors[p1Col], new Vector2(35, 50),
                new Vector2(465, 175), new Vector2(-10, 0), new Vector2(14, 10), screenW);

            // player1 and fp1 both use model 2, and p1Mod mirrors that value. A change to one of
            // the three needs the same change to the other two.
            player1.setModel(2);
            fp1.setModel(2);
            p1Mod = 2;
            fp1.isStatic = true;

            // facing and lastState get the same string, so they agree from the first frame;
            // player2 below gets the mirror value, left.
            player1.facing = "right";
            player1.lastState = "right";
            
            // Player 1 gets one grenade, puck, TNT and mine object, plus three separate missile
            // and three separate explosion objects. The player 2 block further down repeats this
            // set with identical sizes and animation settings, so edits to one block usually need
            // the same edit in the other.
            p1grenade =
                new animSprite("grenade", "explode", grenadeTex, 1, new Vector2(-100, 100), 30, 30);
            p1grenade.setAnimProp(4, 2);

            p1puck =
                new animSprite("puck", "kill", puckTex, 1, new Vector2(-100, 100), 20, 15);
            p1puck.setAnimProp(4, 2);

            p1tnt =
                new singleAnim("TNT", "explode", tntTex, 1, new Vector2(-100, 100), 20, 40);
            p1tnt.setAnimProp(4, 2);

            // The mine uses the blank texture at 10 by 10, unlike the other weapons, which each
            // have their own image.
            p1mine =
                new animSprite("mine", "explode", blank, 1, new Vector2(-100, 100), 10, 10);
            p1mine.setAnimProp(4, 2);

            p1missle =
                new animSprite("missle", "explode", missleTex, 1, new Vector2(-100, 100), 40, 20);
            p1missle.setAnimProp(4, 2);

            p1missle02 =
                new animSprite("missle", "explode", missleTex, 1, new Vector2(-100, 100), 40, 20);
            p1missle02.setAnimProp(4, 2);

            p1missle03 =
                new animSprite("missle", "explode", missleTex, 1, new Vector2(-100, 100), 40, 20);
            p1missle03.setAnimProp(4, 2);

            p1explosion =
                new singleAnim("explosion", "kill", expTex, 1, new Vector2(-100, 100), 60, 60);
            p1explosion.setAnimProp(4, 1);

            p1explosion02 =
                new singleAnim("explosion", "kill", expTex, 1, new Vector2(-100, 100), 60, 60);
            p1explosion02.setAnimProp(4, 1);

            p1explosion03 =
                new singleAnim("explosion", "kill", expTex, 1, new Vector2(-100, 100), 60, 60);
            p1explosion03.setAnimProp(4, 1);

            p1puff =
                new singleAnim("puff", "none", puffTex, 1, new Vector2(-100, 100), 30, 45);
            p1puff.setAnimProp(6, .5f);

            // bull01 and bull02 share the laser texture and the same name string, bull01. Both are
            // created at the origin-independent point (0, -10) given by the second vector.
            bull01 = new GameObject("bull01", bullTex, new Vector2(screenW, 2), new Vector2(0, -10));

            // The parachute, shield and ice use singlePlayerAnim, while the spark uses singleAnim.
            // The same split repeats for player 2.
            p1parachute =
                new singlePlayerAnim("shute", "slow", parachuteTex, 1, new Vector2(-100, 100), 100, 85);
            p1parachute.setAnimProp(4, 2f);

            p1shield =
                new singlePlayerAnim("shield", "shield", shieldTex, 1, new Vector2(-100, 100), 100, 100);
            p1shield.setAnimProp(4, 2f);

            p1abkill =
                new singleAnim("Spark", "spark", abKillTex, 1, new Vector2(-100, 100), 50, 50);
            p1abkill.setAnimProp(4, 2f);

            p1ice =
                new singlePlayerAnim("Ice", "cool", freezeTex, 1, new Vector2(-100, 100), 45, 100);
            p1ice.setAnimProp(4, 2f);

            p1sparkle =
                new animSprite("sparkle", "none", sparkleTex, 1, new Vector2(-100, 100), 40, 50);
            p1sparkle.setAnimProp(25, 1f);

            p1lightning =
                new animSprite("lightEffect", "none", lightTex, 1, new Vector2(-100, 100), 40, 50);
            p1lightning.setAnimProp(20, 1f);

            // player2 matches player1 except for a height of 55 instead of 50, its own colour and
            // model, and facing left.
            player2 =
                new player("player2", player2Tex, pColors[p2Col], new Vector2(35, 55),
                new Vector2(675, 350), new Vector2(-10, 0), new Vector2(14, 10), screenW);

            fp2 =
                new player("player2", player2Tex, pColors[p2Col], new Vector2(35, 55),
                new Vector2(610, 175), new Vector2(-10, 0), new Vector2(14, 10), screenW);

            player2.setModel(1);
            fp2.setModel(1);
            p2Mod = 1;
            fp2.isStatic = true;

            player2.facing = "left";
            player2.lastState = "left";

            p2grenade =
                new animSprite("grenade", "explode", grenadeTex, 1, new Vector2(-100, 100), 30, 30);
            p2grenade.setAnimProp(4, 2);

            p2puck =
                new animSprite("puck", "kill", puckTex, 1, new Vector2(-100, 100), 20, 15);
            p2puck.setAnimProp(4, 2);

            p2tnt =
                new singleAnim("TNT", "explode", tntTex, 1, new Vector2(-100, 100), 20, 40);
            p2tnt.setAnimProp(4, 2);

            p2mine =
                new animSprite("mine", "explode", blank, 1, new Vector2(-100, 100), 10, 10);
            p2mine.setAnimProp(4, 2);

            p2missle =
                new animSprite("missle", "explode", missleTex, 1, new Vector2(-100, 100), 40, 20);
            p2missle.setAnimProp(4, 2);

            p2missle02 =
                new animSprite("missle", "explode", missleTex, 1, new Vector2(-100, 100), 40, 20);
            p2missle02.setAnimProp(4, 2);

            p2missle03 =
                new animSprite("missle", "explode", missleTex, 1, new Vector2(-100, 100), 40, 20);
            p2missle03.setAnimProp(4, 2);

            p2explosion =
                new singleAnim("explosion", "kill", expTex, 1, new Vector2(-100, 100), 60, 60);
            p2explosion.setAnimProp(4, 1);

            p2explosion02 =
                new singleAnim("explosion", "kill", expTex, 1, new Vector2(-100, 100), 60, 60);
            p2explosion02.setAnimProp(4, 1);

            p2explosion03 =
                new singleAnim("explosion", "kill", expTex, 1, new Vector2(-100, 100), 60, 60);
            p2explosion03.setAnimProp(4, 1);

            p2puff =
                new singleAnim("puff", "none", puffTex, 1, new Vector2(-100, 100), 30, 45);
            p2puff.setAnimProp(6, .5f);

            bull02 = new GameObject("bull01", bullTex, new Vector2(screenW, 2), new Vector2(0, -10));

            p2parachute =
                new singlePlayerAnim("shute", "slow", parachuteTex, 1, new Vector2(-100, 100), 100, 85);
            p2parachute.setAnimProp(4, 2f);

            p2shield =
                new singlePlayerAnim("shield", "shield", shieldTex, 1, new Vector2(-100, 100), 100, 100);
            p2shield.setAnimProp(4, 2f);

            p2abkill =
                new singleAnim("Spark", "spark", abKillTex, 1, new Vector2(-100, 100), 50, 50);
            p2abkill.setAnimProp(4, 2f);

            p2ice =
                new singlePlayerAnim("Ice", "cool", freezeTex, 1, new Vector2(-100, 100), 45, 100);
            p2ice.setAnimProp(4, 2f);

            p2sparkle =
                new animSprite("sparkle", "none", sparkleTex, 1, new Vector2(-100, 100), 40, 50);
            p2sparkle.setAnimProp(25, 1f);

            p2lightning =
                new animSprite("lightEffect", "none", lightTex, 1, new Vector2(-100, 100), 40, 50);
            p2lightning.setAnimProp(20, 1f);

            // newBubble is only a temporary. Each pass constructs a new bubble, so every slot
            // holds a distinct object and setAnimProp affects that slot alone.
            bubble newBubble;
            for (int i = 0; i < bubbleArray.Length; i++)
            {
                newBubble =
                    new bubble("none", "gun", bubbleBlock, 1, new Vector2(-100, 0), 45, 46);
                bubbleArray[i] = newBubble;
                bubbleArray[i].setAnimProp(10, 1.5f);
            }

            // menuBubbles needs at least 18 slots because indexes 0 to 17 are named next. Every
            // slot starts with the name none.
            for (int i = 0; i < menuBubbles.Length; i++)
            {
                newBubble =
                    new bubble("none", "gun", bubbleBlock, 1, new Vector2(-100, 0), 45, 46);
                menuBubbles[i] = newBubble;
                menuBubbles[i].setAnimProp(10, 1.5f);
            }

            // The eighteen menu names follow the same order as the entries of bubbleNames that are
            // not none. For example, menuBubbles[7] is parachute, which is bubbleNames[9].
            menuBubbles[0].name = "gun";
            menuBubbles[1].name = "lightning";
            menuBubbles[2].name = "grenade";
            menuBubbles[3].name = "pMine";
            menuBubbles[4].name = "sPuck";
            menuBubbles[5].name = "aStrike";
            menuBubbles[6].name = "tnt";
            menuBubbles[7].name = "parachute";
            menuBubbles[8].name = "pShield";
            menuBubbles[9].name = "transport";
            menuBubbles[10].name = "invisible";
            menuBubbles[11].name = "abilitykill";
            menuBubbles[12].name = "jumpboots";
            menuBubbles[13].name = "platkill";
            menuBubbles[14].name = "nuke";
            menuBubbles[15].name = "skull";
            menuBubbles[16].name = "freeze";
            menuBubbles[17].name = "swap";

            // spawn is called only after all names are set, so each menu bubble spawns with its
            // final name.
            for (int i = 0; i < menuBubbles.Length; i++)
            {
                menuBubbles[i].spawn();
            }

            // The two held-ability displays sit near the top corners. On an 800-wide viewport
            // ply2Has lands at x = 800 + 10 - 46 = 764; the 46 matches the bubble's last size
            // argument.
            ply1Has = new bubble("none", "none", bubbleBlock, 1, new Vector2(40, 45), 45, 46);
            ply1Has.setStaticOn();
            ply2Has = new bubble("none", "none", bubbleBlock, 1, new Vector2(screenW + 10 - 46, 45), 45, 46);
            ply2Has.setStaticOn();

            // bubbleNames and bubbleNamesNice are parallel by index and both are filled to index
            // 24, so each needs at least 25 slots. For example, index 16 pairs platkill with Land
            // Kill, and index 21 pairs swap with Ability Steal.
            bubbleNames[0] = "gun";
            bubbleNames[1] = "lightning";
            bubbleNames[2] = "grenade";
            bubbleNames[3] = "pMine";
            bubbleNames[4] = "sPuck";
            bubbleNames[5] = "aStrike";
            bubbleNames[6] = "tnt";
            bubbleNames[7] = "none";
            bubbleNames[8] = "none";
            bubbleNames[9] = "parachute";
            bubbleNames[10] = "none";
            bubbleNames[11] = "pShield";
            bubbleNames[12] = "transport";
            bubbleNames[13] = "invisible";
            bubbleNames[14] = "abilitykill";
            bubbleNames[15] = "jumpboots";
            bubbleNames[16] = "platkill";
            bubbleNames[17] = "nuke";
            bubbleNames[18] = "skull";
            bubbleNames[19] = "freeze";
            bubbleNames[20] = "none";
            bubbleNames[21] = "swap";
            bubbleNames[22] = "none";
            bubbleNames[23] = "none";
            bubbleNames[24] = "none";

            bubbleNamesNice[0] = "Laser";
            bubbleNamesNice[1] = "Lightning";
            bubbleNamesNice[2] = "Grenade";
            bubbleNamesNice[3] = "Mine";
            bubbleNamesNice[4] = "Puck";
            bubbleNamesNice[5] = "Air Strike";
            bubbleNamesNice[6] = "TNT";
            bubbleNamesNice[7] = "none";
            bubbleNamesNice[8] = "none";
            bubbleNamesNice[9] = "Parachute";
            bubbleNamesNice[10] = "none";
            bubbleNamesNice[11] = "Shield";
            bubbleNamesNice[12] = "Transporter";
            bubbleNamesNice[13] = "Invisibility";
            bubbleNamesNice[14] = "Ability Kill";
            bubbleNamesNice[15] = "Jump Boots";
            bubbleNamesNice[16] = "Land Kill";
            bubbleNamesNice[17] = "Nuke";
            bubbleNamesNice[18] = "Skull";
            bubbleNamesNice[19] = "Ice";
            bubbleNamesNice[20] = "none";
            bubbleNamesNice[21] = "Ability Steal";
            bubbleNamesNice[22] = "none";
            bubbleNamesNice[23] = "none";
            bubbleNamesNice[24] = "none";

            // A slot is switched on exactly when its name is not none, compared by string value.
            // Indexes 7, 8, 10, 20, 22, 23 and 24 come out false, and the other 18 come out true.
            // bubbleOnOff must be at least as long as bubbleNames.
            for (int i = 0; i < bubbleNames.Length; i++)
            {
                if (bubbleNames[i] != "none")
                {
                    bubbleOnOff[i] = true;
                }
                else
                {
                    bubbleOnOff[i] = false;
                }
            }

            // platformTexture starts as platform01 so the compiler sees it definitely assigned.
            // rnd.Next(1, 4) excludes its upper bound and returns 1, 2 or 3, so each pass takes
            // exactly one branch.
            int platformChoice;
            Texture2D platformTexture = platform01;

            for (int i = 0; i < numbplats; i++)
            {
                platformChoice = rnd.Next(1, 4);
                if (platformChoice == 1)
                {
                    platformTexture = platform01;
                }
                else if (platformChoice == 2)
                {
                    platformTexture = platform02;
                }
                else if (platformChoice == 3)
                {
                    platformTexture = platform03;
                }
                // On an 800 by 480 viewport the first vector comes out 40 by 16: 800 / 20, then
                // 480 / 6 = 80 and 80 / 5 = 16. The second vector is left at the origin; platArray
                // needs at least numbplats slots.
                GameObject plat =
                    new GameObject("plat" + i, platformTexture, new Vector2(screenW / 20, screenH / 6 / 5), new Vector2(0, 0));
                platArray[i] = plat;
            }

            // The bottom platforms use the same random-texture recipe with their own count,
            // numbBotPlats, and their own array.
            for (int i = 0; i < numbBotPlats; i++)
            {
                platformChoice = rnd.Next(1, 4);
                if (platformChoice == 1)
                {
                    platformTexture = platform01;
                }
                else if (platformChoice == 2)
                {
                    platformTexture = platform02;
                }
                else if (platformChoice == 3)
                {
                    platformTexture = platform03;
                }
                GameObject bottomPlat =
                    new GameObject("bottomPlat" + i, platformTexture, new Vector2(screenW / 20, screenH / 6 / 5), new Vector2(0, 0));
                bottomPlatArray[i] = bottomPlat;
            }

            // Each bottom platform gets a one-pixel-high strip of the same width, always using
            // platform01. Both arrays are filled with the same count, so strip i lines up with
            // bottom platform i.
            for (int i = 0; i < numbBotPlats; i++)
            {
                GameObject bottomPlat =
                    new GameObject("bottomPlatTopCol" + i, platform01, new Vector2(screenW / 20, 1), new Vector2(0, 0));
                bottomPlatColArray[i] = bottomPlat;
            }

            // The same one-pixel strips are built for the upper platforms, one per entry of
            // platArray.
            for (int i = 0; i < numbplats; i++)
            {
                GameObject plat =
                    new GameObject("platTopCol" + i, platform01, new Vector2(screenW / 20, 1), new Vector2(0, 0));
                platColArray[i] = plat;
            }

            // Each rope index gets three objects: the rope body, a 9 by 9 top piece and a 9 by 9
            // bottom piece, both using ropeTop. On a 480-high viewport the body height is 480 / 30
            // * 23 + 3 = 371.
            for (int i = 0; i < numbRopes; i++)
            {
                GameObject ropePiece =
                    new GameObject("rope" + i, rope, new Vector2(screenW / 275, screenH / 30 * 23 + 3), new Vector2(0, 0));
                ropeArray[i] = ropePiece;

                ropePiece =
                    new GameObject("ropeTop" + i, ropeTop, new Vector2(9, 9), new Vector2(0, 0));
                ropeTopArray[i] = ropePiece;
                ropePiece =
                    new GameObject("ropeBottom" + i, ropeTop, new Vector2(9, 9), new Vector2(0, 0));
                ropeBottomArray[i] = ropePiece;
            }

            // Points are spaced screenW / (Length / 1.1) apart, so they span about 1.1 screen
            // widths. With 100 points on an 800-wide screen the step is 8.8 and the last point
            // sits at 871.2. Heights vary between 430 and 440 as sin(i) scales by 5 around 435,
            // the same value passed as the second argument.
            for (int i = 0; i < waterArray.Length; i++)
            {
                waterPoint point =
                    new waterPoint(new Vector2((float)(screenW / (waterArray.Length / 1.1) * i), 435 + (float)Math.Sin(i) * 5), 435, 2);
                waterArray[i] = point;
            }

            // StartScreen runs only when startScreenRun is false, and only after every field above
            // has been assigned.
            if (!startScreenRun)
            {
                StartScreen();
            }
        }
    }
}
