/*
 * Drives one gamepad-controlled character sprite. Each call to handleSpriteMovement reads the pad
 * for the stored PlayerIndex and updates the string-valued state, velocity, facing and
 * currentFrame. It then picks a cell of a sprite sheet, where the column is currentFrame and the
 * row is modelNum. The anim helpers share one timer and one interval: they add elapsed
 * milliseconds and step the frame once the interval is passed, and some of them change state when
 * their sequence ends. Fire presses set the public firing and fired flags. Draw renders the chosen
 * cell with a tint that depends on power and freeze.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace mduel
{
	class player : GameObject
	{
		public int modelNum = 1;
		/// <summary>
		/// Starts as "falling", so the fall animation runs until landing code elsewhere changes the
		/// state.
		/// </summary>
		public string state = "falling";

		/// <summary>
		/// prevState is saved only at the end of the input branch, so press and release edges and
		/// animation restarts compare against the last processed input.
		/// </summary>
		private GamePadState currState;
		private GamePadState prevState;

		/// <summary>
		/// Shared frame threshold in milliseconds: 160 by default, 75 during rolls and standing
		/// jumps, 150 while dying.
		/// </summary>
		private float interval = 160f;

		/// <summary>
		/// Sheet cell size: frame n of model m starts at (n*40, (m-1)*51), so model 2 frame 7 is at
		/// (280, 51).
		/// </summary>
		private int spriteWidth = 40;
		private int spriteHeight = 51;

		public Rectangle sourceRect
		{
			get { return sourceRec; }
			set { sourceRec = value; } 
		}
		
		public float scaleX;
		public float scaleY;

		public string power;

		public Rectangle colBox
		{
			// Box centred on Pos and moved down 2 px; for Pos (100,200) and Scale (20,40) it gives
			// (90,182,20,40).
			get { return new Rectangle ((int)(Pos.X - Scale.X / 2), (int)(Pos.Y - Scale.Y / 2) + 2, (int)Scale.X, (int)Scale.Y); }
		}

		public Rectangle colBoxCrouch
		{
			// Lower half of the full box, starting at Pos.Y, used while crouched.
			get { return new Rectangle ((int)(Pos.X - Scale.X / 2), (int)Pos.Y, (int)Scale.X, (int)Scale.Y/2); }
		}

		public Vector2 colOffset;
		public Vector2 colScale;

		public Rectangle playerCol
		{
			// Starts a quarter of Scale left of and below Pos, but its size comes from colScale,
			// not Scale.
			get { return new Rectangle ((int)(Pos.X - Scale.X / 4), (int)(Pos.Y + Scale.Y / 4), (int)colScale.X, (int)colScale.Y); }
		}
		public Rectangle playerRopeCol
		{
			get { return new Rectangle ((int)(Pos.X - Scale.X/2), (int)(Pos.Y - Scale.Y/2), (int)Scale.X, (int)Scale.Y); }
		}
		public Rectangle playerColLeft
		{
			// Outer quarter-width strip on the left edge; the right strip below starts at Pos.X +
			// Scale.X/4 and so ends at the box's right edge.
			get { return new Rectangle ((int)(Pos.X - Scale.X / 2), (int)(Pos.Y - Scale.Y / 2), (int)(Scale.X / 4), (int)Scale.Y); }
		}
		public Rectangle playerColRight
		{
			get { return new Rectangle ((int)(Pos.X + Scale.X / 4), (int)(Pos.Y - Scale.Y / 2), (int)(Scale.X / 4), (int)Scale.Y); }
		}
		private float timer;
		public int currentFrame;
		public string lastState = "right";

		private Vector2 origin;

		private Rectangle sourceRec;
		private Color plyrColor;

		public bool visible = true;

		/// <summary>
		/// Climbing snaps Pos.X to ropeX + 1.
		/// </summary>
		public int ropeX;

		private float rotAngle;
		public int bullets;

		public string facing;

		public bool dying;

		/// <summary>
		/// Draw counter that cycles the lightning tint every 5 draws.
		/// </summary>
		private int lightning;

		public int calls;

		public bool firing;
		public bool fired;
		public bool kam;

		public bool freeze;

		private PlayerIndex index;
		public bool indexSet;

		private int screenW;

		public bool needsCheck;

		public bool network;
		public bool isStatic;
		/// <summary>
		/// scaleX and scaleY keep copies of the starting scale; power starts as "none" and
		/// plyrColor is the normal tint.
		/// </summary>
		public player(string name, Texture2D texture, Color plCol, Vector2 scale, Vector2 pos, Vector2 colOffset, Vector2 colScale, int screenWin)
		{

			this.name = name;
			this.texture = texture;
			Scale = scale;
			Pos = pos;
			this.colOffset = colOffset;
			this.colScale = colScale;
			scaleX = Scale.X;
			scaleY = Scale.Y;
			power = "none";
			plyrColor = plCol;
			firing = false;
			screenW = screenWin;
		}

		public void setRotation (float angle)
		{
			// Subtracts roughly a quarter turn (π/2 radians) from the given angle before Draw uses
			// it.
			rotAngle = angle - 1.571f;
		}

		public void setModel(int model)
		{
			modelNum = model;
		}

		public void setColor (Color colIn)
		{
			plyrColor = colIn;
		}

		public void setIndex(PlayerIndex indexIn)
		{
			index = indexIn;
			// Lets callers see that a pad index has been assigned.
			indexSet = true;
		}
		public void handleSpriteMovement(GameTime gt)
		{
			calls = 0;

			// Pad input is skipped while kam, dying or isStatic is set, and then prevState is not
			// updated.
			if (!kam) {
				if (!dying) {
					if (!isStatic) {	
						currState = GamePad.GetState (index);

						// Built from the frame chosen on the previous call, so frame changes made
						// below show up on the next call.
						sourceRec = new Rectangle (currentFrame * spriteWidth, spriteHeight * (modelNum - 1), spriteWidth, spriteHeight);


						// Downward speed over 1 forces the fall animation, except on a rope, at
						// the rope bottom, in a standing jump or in a bump.
						if (Vel.Y > 1.0f && state != "onRope" && state != "ropeBottom" && state != "sJump" && state != "bump") {
							state = "falling";
							animFall (gt);
						}
						// During gunFire and duckRoll the stick is ignored and only the matching
						// animation runs.
						if (state == "gunFire") {
							Vel.X = 0;
							if (facing == "right") {
								animGunRight (gt);	
							} else if (facing == "left") {
								animGunLeft (gt);
							}
						} else if (state == "duckRoll") {
							if (facing == "right") {
								animRollRight (gt);	
							} else if (facing == "left") {
								animRollLeft (gt);
							}
						} else {
							// Idle with no stick or D-pad input and not airborne: this stops the
							// player, unless network is set, when velocity is left alone. It then
							// shows the rest frame for lastState.
							if (currState.ThumbSticks.Left.X == 0 && currState.ThumbSticks.Left.Y == 0 && currState.DPad.Left == ButtonState.Released && currState.DPad.Right == ButtonState.Released && currState.DPad.Up == ButtonState.Released && currState.DPad.Down == ButtonState.Released && state != "jump" && state != "falling" && state != "bump" && state != "rope" && state != "sJump") {
								if (!network) {
									Vel.X = 0;
									Vel.Y = 0;
								}
								if (lastState == "right")
									currentFrame = 0;
								else if (lastState == "left")
									currentFrame = 7;
								else if (lastState == "onRope")
									currentFrame = 14;	
								else if (lastState == "falling")
									currentFrame = 18;
								else if (lastState == "mineR")
									animMineRight (gt);
								else if (lastState == "mineL")
									animMineLeft (gt);
							} else if (state == "rope" || state == "onRope") {
								// Vertical input wins, so the player climbs at 3 px per frame and
								// is pinned to the rope's X.
								if (Math.Abs (currState.ThumbSticks.Left.X) < Math.Abs (currState.ThumbSticks.Left.Y) || currState.DPad.Up != ButtonState.Released || currState.DPad.Down != ButtonState.Released) {
									state = "onRope";
									Vel.X = 0;
									Pos.X = ropeX + 1;
									if (currState.ThumbSticks.Left.Y > 0.1 || currState.DPad.Up == ButtonState.Pressed) {
										Vel.Y = -3;
										animRope (gt);
									} else if (currState.ThumbSticks.Left.Y < -0.1 || currState.DPad.Down == ButtonState.Pressed) {			
										Vel.Y = 3;
										animRope (gt);
									} else
										Vel.Y = 0;
									lastState = "onRope";
								} else if (Math.Abs (currState.ThumbSticks.Left.X) > Math.Abs (currState.ThumbSticks.Left.Y) || currState.DPad.Left == ButtonState.Pressed || currState.DPad.Right == ButtonState.Pressed) {
									// Horizontal input wins, so the player walks along or off the
									// rope in state "rope".
									state = "rope";				
									if (currState.ThumbSticks.Left.X > 0.1 || currState.DPad.Right == ButtonState.Pressed) {
										Vel.X = 3;
										facing = "right";
										animRight (gt);
									}
									if (currState.ThumbSticks.Left.X < -0.1 || currState.DPad.Left == ButtonState.Pressed) {
										Vel.X = -3;
										facing = "left";
										animLeft (gt);
									}
								} else if (state != "onRope") {
									if (currState.ThumbSticks.Left.X == 0 && currState.ThumbSticks.Left.Y == 0 && currState.DPad.Left == ButtonState.Released && currState.DPad.Right == ButtonState.Released) {
										Vel.X = 0;
										if (lastState == "right")
											currentFrame = 0;
										if (lastState == "left")
											currentFrame = 7;
									}
								}
							} else if (state == "ropeTop" || state == "ropeBottom") {
								// At either rope end, horizontal input drops the player into
								// falling with a sideways push.
								if (Math.Abs (currState.ThumbSticks.Left.X) > Math.Abs (currState.ThumbSticks.Left.Y) || currState.DPad.Left == ButtonState.Pressed || currState.DPad.Right == ButtonState.Pressed) {
									Vel.Y = 0;
									state = "falling";
									if (currState.ThumbSticks.Left.X > 0.1 || currState.DPad.Right == ButtonState.Pressed) {
										Vel.X = 3;
										facing = "right";
										animRight (gt);
									}		
									if (currState.ThumbSticks.Left.X < -0.1 || currState.DPad.Left == ButtonState.Pressed) {
										Vel.X = -3;
										facing = "left";
										animLeft (gt);
									}

								} else if (state == "ropeTop") {
									// At the top only down input keeps climbing; otherwise the
									// player hangs still.
									if (currState.ThumbSticks.Left.Y < -0.1 || currState.DPad.Down == ButtonState.Pressed) {
										Vel.Y = 3;
										state = "rope";
										animRope (gt);
									} else {
										Vel.Y = 0;
										animRope (gt);
									}
								} else if (state == "ropeBottom") {
									if (currState.ThumbSticks.Left.Y > 0.1 || currState.DPad.Up == ButtonState.Pressed) {
										Vel.Y = -3;
										state = "rope";
										animRope (gt);
									} else {
										Vel.Y = 0;
										animRope (gt);
									}
								}
							} else if (state != "falling" && state != "dying" && state != "jump" && state != "bump" && state != "rope" && state != "sJump" && state != "gunFire" && state != "duckRoll") {
								// Ground walking stays at least 15 px inside the screen edges.
								// While ducking, only facing and the frame change, because Vel.X
								// is not set.
								if ((currState.ThumbSticks.Left.X > 0 || currState.DPad.Right == ButtonState.Pressed) && Pos.X < screenW - 15) {
									animRight (gt);
									if (state != "duck")
										Vel.X = 3;
									facing = "right";
								} else if ((currState.ThumbSticks.Left.X < 0 || currState.DPad.Left == ButtonState.Pressed) && Pos.X > 15) {
									animLeft (gt);
									if (state != "duck")
										Vel.X = -3;
									facing = "left";
								} else {
									if (state != "bump") {
										Vel.X = 0;
										if (state == "gunFire") {
											Vel.X = 0;
										} else if (lastState == "right")
											currentFrame = 0;
										else if (lastState == "left")
											currentFrame = 7;
										else if (lastState == "rope")
											currentFrame = 14;	
										else if (lastState == "falling")
											currentFrame = 16;	
									}
								}
							}
						}
						// A jumps from standing or rope states with Vel.Y -7. With no horizontal
						// speed it becomes a standing jump that starts at frame 27 (right) or 34
						// (left).
						if (currState.Buttons.A == ButtonState.Pressed) {
							if (state == "standing" || state == "rope" || state == "ropeBottom") {
								if (state != "sJump") {
									state = "jump"; 
									Vel.Y = -7;
									if (Vel.X == 0) {
										state = "sJump";	
										if (facing == "right" && currentFrame < 28)
											currentFrame = 27;
										else if (facing == "left" && currentFrame < 35)
											currentFrame = 34;
									} else if (Vel.X > 0) {
										facing = "right";
										currentFrame = 2;
									} else if (Vel.X < 0) {
										facing = "left";
										currentFrame = 9;
									}
								}
							}
						}
						// The roll and jump helpers set interval to 75 right before testing it, so
						// this reset only affects the other animations.
						if (state == "sJump")
							animJump (gt);
						else
							interval = 160;
						// B ducks when still and rolls when moving; rolls start at frame 47
						// (right) or 52 (left) at 3 px per frame.
						if (currState.Buttons.B == ButtonState.Pressed) {
							if (state != "jump" && state != "falling" && state != "bump" && state != "sJump" && state != "duckRoll") {
								if (Vel.X == 0) {
									state = "duck";
									if (facing == "right") {
										animDuckRight (gt);
									} else if (facing == "left") {
										animDuckLeft (gt);
									}
								} else if (facing == "right") {
									Vel.X = 3;
									currentFrame = 47;
									animRollRight (gt);
									state = "duckRoll";
								} else if (facing == "left") {
									Vel.X = -3;
									currentFrame = 52;
									animRollLeft (gt);
									state = "duckRoll";
								}		
							}
						}
						// Releasing B stands the player up and restores lastState from facing. A
						// finished roll leaves the player in duck, so it also needs this release.
						if (currState.Buttons.B == ButtonState.Released && state == "duck") {
							state = "standing";
							if (facing == "right")
								lastState = "right";
							else if (facing == "left")
								lastState = "left";
						}
						//gun controls
						if (currState.Buttons.X == ButtonState.Pressed && prevState.Buttons.X == ButtonState.Released && !fired) {
							// Fires only on the press edge while fired is clear. It is blocked for
							// any listed power on a rope, for pMine while moving vertically
							// outside a standing jump, and for the gun during jumps.
							if (!(((power == "gun" || power == "sPuck" || power == "tnt" || power == "grenade" || power == "pMine" || power=="jumpboots") && state == "onRope") || (power == "pMine" && Vel.Y != 0 && state != "sJump") || (power == "gun" && (state == "jump" || state == "sJump")))) {
								// The gun only enters gunFire, and its flags are set later by the
								// gun animation; other powers set firing and fired at once.
								if (power == "gun") {
									Vel.X = 0;
									if (facing == "right") {						
										currentFrame = 41;
										animGunRight(gt);
										state = "gunFire";
									} else if (facing == "left") {					
										currentFrame = 44;
										animGunLeft (gt);
										state = "gunFire";
									}
								} else {
									firing = true;
									fired = true;
								}
								// A mine laid on level footing plays the short laying pose before
								// returning to standing.
								if (power == "pMine" && Vel.Y == 0 && state != "sJump") {
									if (facing == "left")
										animMineLeft (gt);
									if (facing == "right")
										animMineRight (gt);
								}
							}
						} else if (currState.Buttons.X == ButtonState.Released && prevState.Buttons.X == ButtonState.Pressed && state != "gunFire") {
							// Releasing X clears the flags so the next press can fire, except
							// during gunFire, whose flags must survive until the animation ends.
							firing = false;
							fired = false;
						} else if (state != "gunFire")
							firing = false;
						
						// Centre of a 40x51 cell with integer division: (20, 25).
						origin = new Vector2 (sourceRect.Width / 2, sourceRect.Height / 2);
						prevState = currState;
					}
				}
			}
			// The death animation advances even though input is skipped.
			if (dying) {
				animDead (gt);
			}
			// A static player always shows frame 0 facing right.
			if (isStatic) {
				currentFrame = 0;
				sourceRec = new Rectangle (currentFrame * spriteWidth, spriteHeight * (modelNum - 1), spriteWidth, spriteHeight);

				origin = new Vector2 (sourceRect.Width / 2, sourceRect.Height / 2);
				facing = "right";
				lastState = "right";
			}
		}

		/// <summary>
		/// Used when currentFrame is set from outside; it only rebuilds the sheet cell and origin.
		/// </summary>
		public void handleSpriteMovementMP()
		{
			sourceRec = new Rectangle (currentFrame * spriteWidth, spriteHeight * (modelNum - 1), spriteWidth, spriteHeight);
			origin = new Vector2 (sourceRect.Width / 2, sourceRect.Height / 2);
		}

		private void animRight(GameTime gt)
		{		
			// Input changes restart the walk at frame 2; ticks then cycle 1 to 6, so 6 goes back
			// to 1.
			if (currState.DPad != prevState.DPad || currState.ThumbSticks.Left != prevState.ThumbSticks.Left)
				currentFrame = 2;
			timer += (float)gt.ElapsedGameTime.TotalMilliseconds;
			if (timer > interval) {
				currentFrame++;
				if (currentFrame > 6)
					currentFrame = 1;	
				timer = 0f;
			} 
			lastState = "right";
		}

		/// <summary>
		/// Steps every 75 ms; reaching 51 (four steps from 47) ends the roll in the right duck
		/// frame 25 and stops the player.
		/// </summary>
		private void animRollRight(GameTime gt)
		{
			timer += (float)gt.ElapsedGameTime.TotalMilliseconds;
			interval = 75;
			if (timer > interval) {
				currentFrame++;
				if (currentFrame >= 51) {
					currentFrame = 25;	
					lastState = "duck";
					state = "duck";
					Vel.X = 0;
					interval=160f;
				}	
				timer = 0f;
			} 
		}

		/// <summary>
		/// Holds the duck frame; the timer is not reset here, so the next timed animation may step
		/// at once.
		/// </summary>
		private void animDuckRight(GameTime gt)
		{
			currentFrame = 25;
			timer += (float)gt.ElapsedGameTime.TotalMilliseconds;
			lastState = "duck";
		}

		/// <summary>
		/// Holds frame 25 until the timer passes interval, then returns to standing facing right.
		/// </summary>
		private void animMineRight(GameTime gt)
		{
			currentFrame = 25;
			lastState = "mineR";
			timer += (float)gt.ElapsedGameTime.TotalMilliseconds;
			if (timer > interval)
			{
				state = "standing";
				lastState = "right";
				timer = 0f;
			}
		}

		/// <summary>
		/// Steps the gun frames; from 41 the second step reaches 43 and sets the fire flags. It
		/// does not leave gunFire.
		/// </summary>
		private void animGunRight(GameTime gt)
		{
			timer += (float)gt.ElapsedGameTime.TotalMilliseconds;
			if (timer > interval) {
				currentFrame++;
				if (currentFrame >= 43)
				{
					firing = true;
					fired = true;
				}
				timer = 0f; 
			}
		}

		/// <summary>
		/// Mirror of the right walk: restarts at 9 and cycles 8 to 13.
		/// </summary>
		private void animLeft(GameTime gt)
		{		
			if (currState.DPad != prevState.DPad || currState.ThumbSticks.Left != prevState.ThumbSticks.Left)
				currentFrame = 9;
			timer += (float)gt.ElapsedGameTime.TotalMilliseconds;
			if (timer > interval) {
				currentFrame++;
				if (currentFrame > 13)
					currentFrame = 8;	
				timer = 0f;
			} 
			lastState = "left";
		}
		/// <summary>
		/// Mirror of the right roll: 52 up to 56 ends in duck frame 26.
		/// </summary>
		private void animRollLeft(GameTime gt)
		{
			timer += (float)gt.ElapsedGameTime.TotalMilliseconds;
			interval = 75;
			if (timer > interval) {
				currentFrame++;
				if (currentFrame >= 56) {
					currentFrame = 26;	
					lastState = "duck";
					state = "duck";
					Vel.X = 0;
					interval=160f;
				}	
				timer = 0f;
			} 
		}

		private void animDuckLeft(GameTime gt)
		{
			currentFrame = 26;
			timer += (float)gt.ElapsedGameTime.TotalMilliseconds;
			lastState = "duck";
		}

		private void animMineLeft(GameTime gt)
		{
			currentFrame = 26;
			lastState = "mineL";
			timer += (float)gt.ElapsedGameTime.TotalMilliseconds;
			if (timer > interval)
			{
				state = "standing";
				lastState = "left";
				timer = 0f;
			}
		}

		private void animGunLeft(GameTime gt)
		{
			timer += (float)gt.ElapsedGameTime.TotalMilliseconds;
			if (timer > interval) {
				currentFrame++;
				if (currentFrame >= 46)
				{
					firing = true;
					fired = true;
				}
				timer = 0f; 
			}
		}



		/// <summary>
		/// Alternates frames 14 and 15. A restart sets 15, so the next step wraps 16 back to 14.
		/// </summary>
		private void animRope(GameTime gt)
		{
			if (currState.DPad != prevState.DPad || currState.ThumbSticks.Left != prevState.ThumbSticks.Left)
				currentFrame = 15;
			timer += (float)gt.ElapsedGameTime.TotalMilliseconds;
			if (timer > interval) {
				currentFrame++;
				if (currentFrame > 15)
					currentFrame = 14;	
				timer = 0f;
			}
			lastState = "rope";
		}

		/// <summary>
		/// First call sets frame 18; afterwards the frame alternates between 18 and 19.
		/// </summary>
		private void animFall(GameTime gt) {
			if (state != "falling") {
				currentFrame = 18;
				state = "falling";
			}
			timer += (float)gt.ElapsedGameTime.TotalMilliseconds;
			if (timer > interval) {
				currentFrame++;
				if (currentFrame > 19)
					currentFrame = 18;	
				timer = 0f;
			}
		}

		/// <summary>
		/// First call zeroes velocity and sets 150 ms steps from frame 20. Passing 39 marks the
		/// player dead and clears dying, which leaves currentFrame at 40.
		/// </summary>
		private void animDead(GameTime gt) {
			if (state != "dying") {
				state = "dying";
				currentFrame = 20;
				Vel = new Vector2 (0, 0);
				interval = 150;
			}
			timer += (float)gt.ElapsedGameTime.TotalMilliseconds;
			if (timer > interval) {
				currentFrame++;
				if (currentFrame > 39) {
					state = "dead";
					dying = false;
				}	
				timer = 0f;
			}
		}

		/// <summary>
		/// A change in A before the sequence start snaps to 27 or 34. The frames then climb at 75
		/// ms and hold at 32 (right) or 40 (left).
		/// </summary>
		private void animJump(GameTime gt) {
			interval = 75;
			if (currState.Buttons.A != prevState.Buttons.A) {
				if (facing == "right" && currentFrame < 28)
					currentFrame = 27;
				else if (facing == "left" && currentFrame < 35)
					currentFrame = 34;
			}
			timer += (float)gt.ElapsedGameTime.TotalMilliseconds;
			if (timer > interval) {
				currentFrame++;
				if (facing == "right")
				{
					if (currentFrame > 32)
					{
						currentFrame = 32;
						interval=160;
					}
				}
				else if (facing == "left")
					if (currentFrame > 40)
					{
						currentFrame = 40;	
						interval = 160;
					}
				timer = 0f;
			}
		}

		/// <summary>
		/// With lightning the sprite flashes yellow, white and then its own tint for 5 draws each;
		/// the fifteenth draw resets the count and draws nothing. visible is not checked in that
		/// case. A frozen player is drawn blue and forced to standing.
		/// </summary>
		public void Draw(SpriteBatch batch)
		{
			if (power == "lightning") {
				lightning++;
				if (lightning < 5)
					batch.Draw (texture, Pos, sourceRec, Color.Yellow, rotAngle, origin, 1.1f, SpriteEffects.None, 0);
				else if (lightning < 10)
					batch.Draw (texture, Pos, sourceRec, Color.White, rotAngle, origin, 1.1f, SpriteEffects.None, 0);
				else if (lightning < 15)
					batch.Draw (texture, Pos, sourceRec, plyrColor, rotAngle, origin, 1.1f, SpriteEffects.None, 0);
				else
					lightning = 0;
			} else {
				if (visible) {
					if (freeze) {
						batch.Draw (texture, Pos, sourceRec, Color.Blue, rotAngle, origin, 1.1f, SpriteEffects.None, 0);
						state = "standing";
					} else
						batch.Draw (texture, Pos, sourceRec, plyrColor, rotAngle, origin, 1.1f, SpriteEffects.None, 0);
				}
			}
		}

	}
}
