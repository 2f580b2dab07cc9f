/*
 * Plays sound effects and background music, and builds the arena for each round. soundHandeler
 * maps a string key to a preloaded sound instance and plays it at soundVol. backgroundMusic
 * starts, stops, pauses and resumes tracks from backgroundArray and drives the separate menu
 * music. timedScreen shows the versus, score or winner screen. For the score screen it calls
 * resetContent and then populateWorld (local game or host) or populateBlankWorld (network client).
 * populateWorld knocks holes in platform rows by nulling slots and later dereferences every slot,
 * so resetContent must refill those slots before the next layout is built.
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

namespace mduel
{
    /// <summary>
    /// This is the main type for your game.
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        //
        // =====================================
        // methods
        // =====================================
        //

        public void soundHandeler(String sound)
        {
            // Nothing plays when soundOn is false. Keys are matched with case-sensitive string
            // equality, so the caller must use these exact spellings (for example "sheildSound");
            // an unknown key falls through every branch and plays nothing.
            if (soundOn)
            {
                // soundVol is read once and written to the chosen instance's Volume just before
                // Play, so each playback uses the current volume setting.
                double volume = soundVol;

                if (sound == "laserSound")
                {   
                    laserSoundI.Volume = (float) volume;
                    laserSoundI.Play();
                }
                else if (sound == "deadSound")
                {
                    deadSoundI.Volume = (float)volume;
                    deadSoundI.Play();
                }
                else if (sound == "jumpBootSound")
                {
                    jumpBootSoundI.Volume = (float)volume;
                    jumpBootSoundI.Play();
                }
                else if (sound == "grenadeSound")
                {
                    grenadeSoundI.Volume = (float)volume;
                    grenadeSoundI.Play();
                }
                else if (sound == "nukeSound")
                {
                    nukeSoundI.Volume = (float)volume;
                    nukeSoundI.Play();
                }
                else if (sound == "sheildSound")
                {
                    sheildSoundI.Volume = (float)volume;
                    sheildSoundI.Play();
                }
                else if (sound == "menuMoveSound")
                {
                    menuMoveSoundI.Volume = (float)volume;
                    menuMoveSoundI.Play();
                }
                else if (sound == "platKillSound")
                {
                    platKillSoundI.Volume = (float)volume;
                    platKillSoundI.Play();
                }
                else if (sound == "bubblePop")
                {
                    bubblePopI.Volume = (float)volume;
                    bubblePopI.Play();
                }
                else if (sound == "mineBeep")
                {
                    mineBeepI.Volume = (float)volume;
                    mineBeepI.Play();
                }
                else if (sound == "tntFuse")
                {
                    tntFuseI.Volume = (float)volume;
                    tntFuseI.Play();
                }
                else if (sound == "bubbleSpawnSound")
                {
                    bubbleSpawnSoundI.Volume = (float)volume;
                    bubbleSpawnSoundI.Play();
                }
                else if (sound == "transportSound")
                {
                    transportSoundI.Volume = (float)volume;
                    transportSoundI.Play();
                }
                else if (sound == "iceSound")
                {
                    iceSoundI.Volume = (float)volume;
                    iceSoundI.Play();
                }
                else if (sound == "airSound")
                {
                    airSoundI.Volume = (float)volume;
                    airSoundI.Play();
                }
                else if (sound == "invisSound")
                {
                    invisSoundI.Volume = (float)volume;
                    invisSoundI.Play();
                }
                else if (sound == "visSound")
                {
                    visSoundI.Volume = (float)volume;
                    visSoundI.Play();
                }
                else if (sound == "parachuteSound")
                {
                    parachuteSoundI.Volume = (float)volume;
                    parachuteSoundI.Play();
                }
                else if (sound == "swapSound")
                {
                    swapSoundI.Volume = (float)volume;
                    swapSoundI.Play();
                }
                else if (sound == "killSound")
                {
                    killSoundI.Volume = (float)volume;
                    killSoundI.Play();
                }
                else if (sound == "raySound")
                {
                    raySoundI.Volume = (float)volume;
                    raySoundI.Play();
                }
                else if (sound == "menuASound")
                {
                    menuASoundI.Volume = (float)volume;
                    menuASoundI.Play();
                }
                else if (sound == "menuBSound")
                {
                    menuBSoundI.Volume = (float)volume;
                    menuBSoundI.Play();
                }
            }
        }

        /// <summary>
        /// Every command, "stop" included, is ignored while musicOn is false. The checks are
        /// separate ifs, but a given state string matches at most one of them.
        /// </summary>
        public void backgroundMusic(String state)
        {
            if (musicOn)
            {
                float volume = (float)musicVol;


                if (state == "play")
                {
                    // Scans for any track already playing; setting i to the array length ends the
                    // loop at the first hit.
                    bool playing = false;
 
                    for (int i = 0; i < backgroundArray.Length; i++)
                    {
                        if(backgroundArray[i].State == SoundState.Playing)
                        {
                            playing = true;
                            i = backgroundArray.Length;
                        }
                    }

                    // A new track starts only when none is playing, so repeated "play" calls do
                    // not layer tracks. A paused track does not count as playing, so "play" while
                    // one is paused starts another.
                    if (!playing)
                    {
                        // rnd.Next(0, 7) yields 0 to 6, so only the first seven tracks can be
                        // picked and backgroundArray needs at least seven entries.
                        int song = rnd.Next(0, 7);
                        backgroundArray[song].Volume = volume;
                        backgroundArray[song].Play();
                    }
                }

                if (state == "stop")
                {
                    for (int i = 0; i < backgroundArray.Length; i++)
                    {
                        // Disposed instances are skipped, because calling Stop on a disposed
                        // instance would throw.
                        if (!backgroundArray[i].IsDisposed)
                        {
                            backgroundArray[i].Stop();
                        }
                    }
                }

                if (state == "pause")
                {
                    for (int i = 0; i < backgroundArray.Length; i++)
                    {
                        // Only tracks that are actually playing are paused, which is what lets
                        // "resume" find them by their Paused state.
                        if (backgroundArray[i].State == SoundState.Playing)
                        {
                            backgroundArray[i].Pause();
                        }
                    }
                }
                if (state == "resume")
                {
                    for (int i = 0; i < backgroundArray.Length; i++)
                    {
                        if (backgroundArray[i].State == SoundState.Paused)
                        {
                            // Volume is applied again on resume, so a musicVol change made while
                            // the music was paused takes effect.
                            backgroundArray[i].Volume = volume;
                            backgroundArray[i].Resume();
                        }
                    }
                }

                if (state == "MenuOn")
                {
                    // Menu music uses its own instance rather than backgroundArray. "MenuVol"
                    // updates it live, while background tracks only pick up musicVol when they are
                    // started or resumed.
                    menuMusicInstance.Play();
                }

                if (state == "MenuOff")
                {
                    menuMusicInstance.Stop();
                }

                if (state == "MenuVol")
                {
                    menuMusicInstance.Volume = (float)musicVol;
                }

            }
        }

        public void populateWorld()
        {
            // Player 1 is always local here; player 2 is marked as networked only when a network
            // session exists.
            player1.visible = true;
            player1.network = false;
            // With ropes and a normal marsh, players spawn on the ground row (y 350). Otherwise
            // they spawn near the top (y 50). Either way they start in the "falling" state with
            // zero velocity, so they drop onto whatever platform is below.
            if (!noRopes && !flamingMarsh)
            {
                player1.Pos = new Vector2(120, 350); //place on ground
            }
            else
            {
                player1.Pos = new Vector2(130, 50); //place on ground

            } 
            player1.facing = "right";
            player1.lastState = "right";
            player1.state = "falling";
            player1.Vel = new Vector2(0, 0); //configure player 1 starting values

            // The puff effect starts at player 1's spawn point.
            p1puff.active = true;
            p1puff.Pos = player1.Pos;

            player2.visible = true;
            if (networkSession == null)
            {
                player2.network = false;
            }
            else
            {
                player2.network = true;
            }

            if (!noRopes && !flamingMarsh)
            {
                player2.Pos = new Vector2(675, 350); //place on ground
            }
            else
            {
                player2.Pos = new Vector2(665, 50); //place on ground

            } 
            player2.facing = "left";
            player2.lastState = "left";
            player2.state = "falling";
            player2.Vel = new Vector2(0, 0); //configure player 2 starting values

            p1puff.active = true;
            p1puff.Pos = player1.Pos;

            recheck = true;

            playerVic.active = false;
            playerDeath.active = false;
            playerFDeath.active = false;

            //waterPoints
            if (!noMarsh)
            {
                // Water points are spaced screenW / (Length / 1.1) apart, so the surface spans
                // about 1.1 screen widths. For example, with screenW 800 and 100 points the
                // spacing is about 8.8 and the last point sits near x 871. Y is 435 plus
                // 5·sin(index), giving a wave of ±5 pixels. Vertical velocity is zeroed so each
                // round starts still.
                for (int i = 0; i < waterArray.Length; i++)
                {
                    waterArray[i].Pos = new Vector2((float)((screenW / (waterArray.Length/1.1)) * i), 435 + ((float)Math.Sin(i) * 5));
                    waterArray[i].Vel.Y = 0;
                } //end for loop

                // Floaters are rebuilt every round. Normal textures come from indices 0–3 and
                // flame textures from indices 0–4.
                for (int i = 0; i < floaters.Length; i++)
                {
                    animSprite newSprite;

                    if (!flamingMarsh)
                    {
                        newSprite = new animSprite("floater", "none", floatTexs[rnd.Next(0, 4)], 1.25f, new Vector2(0, 0), 30, 30);
                        newSprite.setAnimProp(0, 1);

                    }
                    else
                    {
                        newSprite = new animSprite("floater", "none", floatFlameTexs[rnd.Next(0, 5)], 1.25f, new Vector2(0, 0), 30, 30);
                        newSprite.setAnimProp(3, 1);

                    
                    }


                    floaters.SetValue(newSprite, i);
                    // counter picks water point 10 to 89, so waterArray needs at least 90 entries.
                    // The floater then sits 15 to 24 pixels below that point.
                    floaters[i].counter = rnd.Next(10, 90);
                    floaters[i].Pos = waterArray[floaters[i].counter].Pos;
                    floaters[i].Pos.Y += rnd.Next(15, 25);
                } // end for floaters
            }

            // Low gravity halves the downward pull from 0.5 to 0.25 per update; the horizontal
            // component is always zero.
            if (lowGrav)
            {
                gravity.X = 0;
                gravity.Y = .25f;
            }
            else 
            {
                gravity.X = 0;
                gravity.Y = .5f;
            }

            // Top row: two groups of four platforms, one screenW/20 wide each, at columns 3–6 and
            // 13–16, at height screenH/6. With screenW 800 they sit at x 120, 160, 200, 240 and
            // 520–640.
            platArray[0].Pos = new Vector2(((screenW / 20) * 3), (screenH / 6));
            platArray[1].Pos = new Vector2(((screenW / 20) * 4), (screenH / 6));
            platArray[2].Pos = new Vector2(((screenW / 20) * 5), (screenH / 6));
            platArray[3].Pos = new Vector2(((screenW / 20) * 6), (screenH / 6));
            platArray[4].Pos = new Vector2(((screenW / 20) * 13), (screenH / 6));
            platArray[5].Pos = new Vector2(((screenW / 20) * 14), (screenH / 6));
            platArray[6].Pos = new Vector2(((screenW / 20) * 15), (screenH / 6));
            platArray[7].Pos = new Vector2(((screenW / 20) * 16), (screenH / 6));

            // Bottom row at 5/6 of the screen height, stepped in fortieths: x = 3, 5, 7, 9 and 29,
            // 31, 33, 35 fortieths, so neighbours are one platform width apart. With screenW 800
            // that gives x 60–180 and 580–700.
            platArray[8].Pos = new Vector2(((screenW / 40) * 3), (screenH / 6) * 5);
            platArray[9].Pos = new Vector2(((screenW / 40) * 5), (screenH / 6) * 5);
            platArray[10].Pos = new Vector2(((screenW / 40) * 7), (screenH / 6) * 5);
            platArray[11].Pos = new Vector2(((screenW / 40) * 9), (screenH / 6) * 5);
            platArray[12].Pos = new Vector2(((screenW / 40) * 29), (screenH / 6) * 5);
            platArray[13].Pos = new Vector2(((screenW / 40) * 31), (screenH / 6) * 5);
            platArray[14].Pos = new Vector2(((screenW / 40) * 33), (screenH / 6) * 5);
            platArray[15].Pos = new Vector2(((screenW / 40) * 35), (screenH / 6) * 5);

            // Collision strips take the same positions as their platforms; their Y is raised
            // further below.
            for (int i = 0; i < 16; i++)
            {
                platColArray[i].Pos = platArray[i].Pos;
            } //end for loop

            // Three middle rows of 18 platforms each (slots 16–33, 34–51, 52 up to numbplats), at
            // rows 2, 3 and 4 of six. i - 15 maps slot 16 to column 1 and slot 33 to column 18.
            for (int i = 16; i < 34; i++)
            {
                platArray[i].Pos.X = ((screenW / 20) * (i - 15));
                platArray[i].Pos.Y = (screenH / 6) * 2;
                platColArray[i].Pos = platArray[i].Pos;
            } //end for loop

            for (int i = 34; i < 52; i++)
            {
                platArray[i].Pos.X = ((screenW / 20) * (i - 33));
                platArray[i].Pos.Y = (screenH / 6) * 3;
                platColArray[i].Pos = platArray[i].Pos;
            } //end for loop

            for (int i = 52; i < numbplats; i++)
            {
                platArray[i].Pos.X = ((screenW / 20) * (i-51));
                platArray[i].Pos.Y = (screenH / 6) * 4;
                platColArray[i].Pos = platArray[i].Pos;
            } //end for loop

            // Every collision strip ends up 4 pixels above its platform top, overriding the Y
            // copied in the loops above.
            for (int i = 0; i < numbplats; i++)
            {
                platColArray[i].Pos.Y = platArray[i].Pos.Y - 4;
            }

            // Each middle row gets 3 to 5 random draws (Next(3, 6)). Draws may repeat, so a row
            // loses 1 to 5 platforms. Platform and collision slots are nulled together so drawing
            // and collision stay matched, and later loops must null-check these slots.
            for (int i = 0, holes = rnd.Next(3, 6); i < holes; i++)
            {
                int hole = rnd.Next(16, 34);
                platArray.SetValue(null, (hole));
                platColArray.SetValue(null, (hole));

            }//end for 16 - 33

            for (int i = 0, holes = rnd.Next(3, 6); i < holes; i++)
            {
                int hole =  rnd.Next(34, 52);
                platArray.SetValue(null, (hole));
                platColArray.SetValue(null, (hole));

            }//end for 34 - 51



            for (int i = 0, holes = rnd.Next(3, 6); i < holes; i++)
            {
                int hole = rnd.Next(52, 70);
                platArray.SetValue(null, (hole));
                platColArray.SetValue(null, (hole));
            }//end for 52 - 69

            // With no marsh, a floor row runs along screenH - 10. It starts one column left of the
            // screen because i - 1 is -1 for the first slot. Its collision strips sit 5 pixels
            // higher.
            if (noMarsh)
            {
                for (int i = 0; i < bottomPlatArray.Length; i++)
                {
                    bottomPlatArray[i].Pos.X = ((screenW / 20) * (i - 1));
                    bottomPlatArray[i].Pos.Y = screenH - 10;
                    bottomPlatColArray[i].Pos = bottomPlatArray[i].Pos;
                    bottomPlatColArray[i].Pos.Y -= 5;
                }
            }

            // Ropes 0 and 1 hang from the top row at columns 5 and 15, starting at 2/30 of the
            // screen height minus 3.
            if (!noRopes)
            {
                ropeArray[0].Pos.X = ((screenW / 20) * 5);
                ropeArray[0].Pos.Y = ((screenH / 30) * 2) - 3; 

                ropeArray[1].Pos.X = ((screenW / 20) * 15);
                ropeArray[1].Pos.Y = ((screenH / 30) * 2) - 3;

                int heightCounter = 0;
                int widthPos;
                int levelPos;
                int levelChoice;

                // heightCounter grows by 5 per rope, so rope 2 lands in columns 1–3, rope 3 in
                // 6–8, rope 4 in 11–13, each shifted half a column to the platform's middle.
                // levelChoice 1 or 2 picks the starting row. levelPos sets the length: 2 or 3 rows
                // when levelChoice is 1, and always 2 otherwise. With screenH 600, levelChoice 1
                // and levelPos 2 give a top at 137 and a length of 163, so the rope ends at 300,
                // the third row.
                for (int i = 2; i < ropeArray.Length; i++)
                {

                    widthPos = rnd.Next(heightCounter + 1, heightCounter + 4);
                    heightCounter = heightCounter + 5;

                    levelChoice = rnd.Next(1, 3);
                    if (levelChoice == 1)
                    {
                        levelPos = rnd.Next(2, 4);
                    }
                    else {levelPos = 2;}

                    ropeArray[i].Pos.X = ((screenW / 20) * widthPos + (screenW / 40));
                    ropeArray[i].Pos.Y = ((((screenH / 30) * 5) * levelChoice) + ((screenH / 30) * 2) - 3);

                    ropeArray[i].Scale.Y = (((screenH / 6) * levelPos) - ((screenH / 30) * 2) + 3);
                }

                bool colSet = false;
                // Top caps sit 4 pixels left of and 9 above the rope top; bottom caps sit 5 pixels
                // above the rope end. This loop also indexes ropeArray and ropeBottomArray, so
                // those arrays must be at least as long as ropeTopArray.
                for (int i = 0; i < ropeTopArray.Length; i++)
                {
                    ropeTopArray[i].Pos = ropeArray[i].Pos;
                    ropeTopArray[i].Pos.X = ropeTopArray[i].Pos.X - 4;
                    ropeTopArray[i].Pos.Y = ropeTopArray[i].Pos.Y - 9;

                    ropeBottomArray[i].Pos = ropeArray[i].Pos;
                    ropeBottomArray[i].Pos.X = ropeBottomArray[i].Pos.X - 4;
                    ropeBottomArray[i].Pos.Y = ropeBottomArray[i].Pos.Y + (ropeArray[i].Scale.Y - 5);

                    // A bottom cap that touches no remaining platform (for example because its
                    // platform became a hole) is deactivated. The null check skips those hole
                    // slots, and setting j to the length stops the search at the first hit.
                    colSet = false;
                    for (int j = 0; j < platArray.Length; j++)
                    {
                        if (platArray[j] != null)
                        {
                            if (ropeBottomArray[i].colBox.Intersects(platArray[j].colBox))
                            {
                                colSet = true;
                                j = platArray.Length;
                            }
                        }
                    }
                    if (!colSet)
                    {
                        ropeBottomArray[i].active = false;
                    }
                }
            }
        } //end function

        public void populateBlankWorld()
        {
            // Uses the same spawn points and platform rows as populateWorld, but creates no holes
            // and positions only the first two ropes. It also skips the water and gravity setup
            // and uses its own network flags.
            player1.visible = true;
            if (!noRopes)
            {
                player1.Pos = new Vector2(120, 350); //place on ground
            }
            else
            {
                player1.Pos = new Vector2(130, 50); //place on ground

            } 
            player1.facing = "right";
            player1.lastState = "right";
            player1.state = "falling";
            player1.Vel = new Vector2(0, 0); //configure player 1 starting values

            p1puff.active = true;
            p1puff.Pos = player1.Pos;

            player2.visible = true;
            if (!noRopes)
            {
                player2.Pos = new Vector2(675, 350); //place on ground
            }
            else
            {
                player2.Pos = new Vector2(665, 50); //place on ground
            } 
            player2.facing = "left";
            player2.lastState = "left";
            player2.state = "falling";
            player2.Vel = new Vector2(0, 0); //configure player 2 starting values

            p1puff.active = true;
            p1puff.Pos = player1.Pos;

            player1.network = true;
            player2.network = false;
            recheck = true;

            // Turns the menu music off as the round begins.
            backgroundMusic("MenuOff");

            playerVic.active = false;
            playerDeath.active = false;
            playerFDeath.active = false;

            // Here the collision strips are positioned first and copied to the platforms, the
            // reverse order of populateWorld. No 4-pixel offset is applied to the strips in this
            // method.
            platColArray[0].Pos = new Vector2(((screenW / 20) * 3), (screenH / 6));
            platColArray[1].Pos = new Vector2(((screenW / 20) * 4), (screenH / 6));
            platColArray[2].Pos = new Vector2(((screenW / 20) * 5), (screenH / 6));
            platColArray[3].Pos = new Vector2(((screenW / 20) * 6), (screenH / 6));
            platColArray[4].Pos = new Vector2(((screenW / 20) * 13), (screenH / 6));
            platColArray[5].Pos = new Vector2(((screenW / 20) * 14), (screenH / 6));
            platColArray[6].Pos = new Vector2(((screenW / 20) * 15), (screenH / 6));
            platColArray[7].Pos = new Vector2(((screenW / 20) * 16), (screenH / 6));

            platColArray[8].Pos = new Vector2(((screenW / 40) * 3), (screenH / 6) * 5);
            platColArray[9].Pos = new Vector2(((screenW / 40) * 5), (screenH / 6) * 5);
            platColArray[10].Pos = new Vector2(((screenW / 40) * 7), (screenH / 6) * 5);
            platColArray[11].Pos = new Vector2(((screenW / 40) * 9), (screenH / 6) * 5);
            platColArray[12].Pos = new Vector2(((screenW / 40) * 29), (screenH / 6) * 5);
            platColArray[13].Pos = new Vector2(((screenW / 40) * 31), (screenH / 6) * 5);
            platColArray[14].Pos = new Vector2(((screenW / 40) * 33), (screenH / 6) * 5);
            platColArray[15].Pos = new Vector2(((screenW / 40) * 35), (screenH / 6) * 5);

            // Every slot from 0 up to numbplats is dereferenced, so resetContent must already have
            // refilled any nulled slots.
            for (int i = 0; i < 16; i++)
            {
                platArray[i].Pos = platColArray[i].Pos;
            } //end for loop

            for (int i = 16; i < 34; i++)
            {
                platArray[i].Pos.X = ((screenW / 20) * (i - 15));
                platArray[i].Pos.Y = (screenH / 6) * 2;
                platColArray[i].Pos = platArray[i].Pos;



            } //end for loop

            for (int i = 34; i < 52; i++)
            {
                platArray[i].Pos.X = ((screenW / 20) * (i - 33));
                platArray[i].Pos.Y = (screenH / 6) * 3;
                platColArray[i].Pos = platArray[i].Pos;
            } //end for loop

            for (int i = 52; i < numbplats; i++)
            {
                platArray[i].Pos.X = ((screenW / 20) * (i-51));
                platArray[i].Pos.Y = (screenH / 6) * 4;
                platColArray[i].Pos = platArray[i].Pos;
            } //end for loop

            ropeArray[0].Pos.X = ((screenW / 20) * 5);
            ropeArray[0].Pos.Y = ((screenH / 30) * 2) - 3; ;

            ropeArray[1].Pos.X = ((screenW / 20) * 15);
            ropeArray[1].Pos.Y = ((screenH / 30) * 2) - 3; ;

            bool colSet = false;
            for (int i = 0; i < 2; i++)
            {
                ropeTopArray[i].Pos = ropeArray[i].Pos;
                ropeTopArray[i].Pos.X = ropeTopArray[i].Pos.X - 4;
                ropeTopArray[i].Pos.Y = ropeTopArray[i].Pos.Y - 9;

                ropeBottomArray[i].Pos = ropeArray[i].Pos;
                ropeBottomArray[i].Pos.X = ropeBottomArray[i].Pos.X - 4;
                // The bottom cap is placed at the full rope length, without populateWorld's
                // 5-pixel lift. Unlike populateWorld, this method also sets the cap active again
                // when it touches a platform.
                ropeBottomArray[i].Pos.Y = ropeBottomArray[i].Pos.Y + (ropeArray[i].Scale.Y);

                colSet = false;
                for (int j = 0; j < platArray.Length; j++)
                {
                    if (platArray[j] != null)
                    {
                        if (ropeBottomArray[i].colBox.Intersects(platArray[j].colBox))
                        {
                            colSet = true;
                            j = platArray.Length;
                        }
                    }
                    
                }
                if (!colSet)
                {
                    ropeBottomArray[i].active = false;
                }
                else
                {
                    ropeBottomArray[i].active = true;
                }
            }

            // Floaters are placed on waterArray points as they currently stand, because this
            // method does not reposition the water. The flame textures here come from indices 0–3.
            for (int i = 0; i < floaters.Length; i++)
            {
                animSprite newSprite;

                if (!flamingMarsh)
                {
                    newSprite = new animSprite("floater", "none", floatTexs[rnd.Next(0, 4)], 1.25f, new Vector2(0, 0), 30, 30);
                    newSprite.setAnimProp(0, 1);

                }
                else
                {
                    newSprite = new animSprite("floater", "none", floatFlameTexs[rnd.Next(0, 4)], 1.25f, new Vector2(0, 0), 30, 30);
                    newSprite.setAnimProp(0, 1);

                }

                floaters.SetValue(newSprite, i);
                floaters[i].counter = rnd.Next(10, 90);
                floaters[i].Pos = waterArray[floaters[i].counter].Pos;
                floaters[i].Pos.Y += rnd.Next(15, 25);
            } // end for floaters

            player2.name = "client";
        } //end function


        protected void timedScreen(int screen)
        {

            // Stops gameplay and switches to the timed menu before choosing the names shown on
            // screen.
            gameOn = false;
            timedMenu = true;

            if (networkSession == null)
            {
             
                // Locally, a connected pad with a gamer tag supplies the name; otherwise a "Guest"
                // label is used.
                if ((GamePad.GetState(primary).IsConnected) && (GetGamerTag(primary) != null))
                {
                    profile1 = GetGamerTag(primary);            
                }
                else
                {
                    profile1 = "Guest 1";     
                }

                if ((GamePad.GetState(secondary).IsConnected) && (GetGamerTag(secondary) != null))
                {
                    profile2 = GetGamerTag(secondary);
                }
                else
                {
                    profile2 = "Guest 2";
                }
            } 
            else
            {
                // Online, the host's tag is always listed first. The host reads the opponent from
                // RemoteGamers[0], which needs at least one remote gamer, while a client shows its
                // own tag.
                profile1 = networkSession.Host.Gamertag;

                if (networkSession.IsHost)
                {
                    profile2 = networkSession.RemoteGamers[0].Gamertag;
                }
                else
                {
                    profile2 = GetGamerTag(primary);
                }

            }


            // Screen 1 is the versus card, 2 the score card that also builds the next round, and 3
            // the winner card. Any other value only refreshes the names.
            if (screen == 1)
            {
                allTimedScreens[0].text = profile1 + " VS " + profile2;
                allTimedScreens[0].active = true;
                controllerScreen.active = true;
            }
            else if (screen == 2)
            {
                allTimedScreens[1].text = profile1 + ":" + plyr1Score + "  " + profile2 + ":" + plyr2Score;
                allTimedScreens[1].active = true;
                controllerScreen.active = true;

                // resetContent has to run before either populate method, because both dereference
                // platform slots that the previous round may have nulled.
                resetContent();

                // A local game or the host builds the full random world; a network client builds
                // the blank layout.
                if ((networkSession == null) || (networkSession.IsHost))
                {
                    populateWorld();
                    firstPacket = false;
                }
                else
                {
                    populateBlankWorld();
                    firstPacket = false;
                }
            }
            else if (screen == 3)
            {
                // Player 1 is named winner only when plyr1Score is exactly 3; in every other case
                // player 2 is named.
                if (plyr1Score == 3)
                {
                    allTimedScreens[2].text = profile1 + " is the Winner!";
                }
                else
                {
                    allTimedScreens[2].text = profile2 + " is the Winner!";
                }
                allTimedScreens[2].active = true;
                resetContent();
            }
        }

        protected void resetContent()
        {
            // Refills only the null slots, which are the holes from the previous layout. Each
            // refill picks one of three textures (Next(1, 4) yields 1–3, so one branch always
            // matches). New platforms are screenW/20 wide and screenH/30 tall, with collision
            // strips 1 pixel tall. Positions start at zero and are set by the populate methods.
            // Repeated Content.Load calls for the same name return the asset cached by the
            // ContentManager.
            for (int i = 0; i < platArray.Length; i++)
            {
                Texture2D tex = Content.Load<Texture2D>("platform01");
                if (platArray[i] == null)
                {
                    int smallChance = rnd.Next(1, 4);

                    if (smallChance == 1)
                    {
                        tex = Content.Load<Texture2D>("platform01");
                    }
                    else if (smallChance == 2)
                    {
                        tex = Content.Load<Texture2D>("platform02");
                    }
                    else if (smallChance == 3)
                    {
                        tex = Content.Load<Texture2D>("platform03");
                    }

                    GameObject plat = new GameObject("plat" + i, tex, new Vector2(screenW / 20, screenH / 6 / 5), new Vector2(0, 0));
                    platArray.SetValue(plat, i);

                    plat = new GameObject("platTopCol" + i, tex, new Vector2(screenW / 20, 1), new Vector2(0, 0));
                    platColArray.SetValue(plat, i);
                }
            } //end for loop

            // The floor row is refilled in the same way, with slots left as they are unless null.
            for (int i = 0; i < bottomPlatArray.Length; i++)
            {
                Texture2D tex = Content.Load<Texture2D>("platform01");
                if (bottomPlatArray[i] == null)
                {
                    int smallChance = rnd.Next(1, 4);

                    if (smallChance == 1)
                    {
                        tex = Content.Load<Texture2D>("platform01");
                    }
                    else if (smallChance == 2)
                    {
                        tex = Content.Load<Texture2D>("platform02");
                    }
                    else if (smallChance == 3)
                    {
                        tex = Content.Load<Texture2D>("platform03");
                    }

                    GameObject bottomPlat = new GameObject("bottomPlat" + i, tex, new Vector2(screenW / 20, screenH / 6 / 5), new Vector2(0, 0));
                    bottomPlatArray.SetValue(bottomPlat, i);

                    bottomPlat = new GameObject("bottomPlatTopCol" + i, tex, new Vector2(screenW / 20, 1), new Vector2(0, 0));
                    bottomPlatColArray.SetValue(bottomPlat, i);
                }
            } //end for loop

            // Bubbles are cleared by setting their name to "none" rather than by removing them.
            for (int i = 0; i < bubbleArray.Length; i++)
            {
                bubbleArray[i].name = "none";
            } // end for bubbles

            // Powers, dying flags and every mine, missile, puck, grenade, TNT, parachute,
            // explosion, lightning and sparkle object are reset, so nothing carries over into the
            // next round.
            player1.power = "none";
            player2.power = "none";

            player1.dying = false;
            player2.dying = false;

            p1mine.active = false;
            p2mine.active = false;

            p1missle.active = false;
            p1missle02.active = false;
            p1missle03.active = false;

            p2missle.active = false;
            p2missle02.active = false;
            p2missle03.active = false;

            p1puck.active = false;
            p2puck.active = false;

            p1grenade.active = false;
            p2grenade.active = false;

            p1tnt.active = false;
            p2tnt.active = false;

            p1parachute.active = false;
            p2parachute.active = false;

            p1explosion.active = false;
            p1explosion02.active = false;
            p1explosion03.active = false;
            p2explosion.active = false;
            p2explosion02.active = false;
            p2explosion03.active = false;

            p1lightning.active = false;
            p2lightning.active = false;

            p1sparkle.active = false;
            p2sparkle.active = false;

            // Background music is stopped here, so a track has to be started again with "play"
            // once the next round runs.
            backgroundMusic("stop");


        }//end function


    }
}
