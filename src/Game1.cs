/*
 * Runs a falling-block puzzle game on the XNA framework over a 10-column by 30-row grid of Oggetto
 * cells, where type 0 marks an empty cell and 1 to 7 a block of one kind. Each Update call reads
 * the keyboard. While the game is on, it first clears full rows and spawns a random piece whenever
 * the shared down flag is set, then moves or rotates the current piece by editing grid cells
 * around the anchor x, y. The value of next and the flags v1, o1, v2 and o2 say which shape and
 * orientation those cells form. Cell changes are paired with a reload of the texture named by the
 * new type. LoadContent must run before the first Update, since it creates the cells, lays them
 * out and places the first piece; Draw then paints the background, the cells, the overlays and the
 * labels.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System;


namespace Melbebex
{
    /// <summary>
    /// This is the main type for your game.
    /// </summary>

    public class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Back buffer size in pixels, applied in Initialize. The grid starts at y = 120 with 30
        /// rows of 20 pixels, so it ends at 720, inside the 728-pixel height.
        /// </summary>
        const int w = 1024, h = 728;
        /// <summary>
        /// Created in the constructor, because XNA builds the graphics device from it before
        /// Initialize and LoadContent run.
        /// </summary>
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        /// <summary>
        /// Fonts for the labels in Draw: font1 shows punt and line_t, font2 shows n_l and line_u,
        /// and font the fixed key help lines.
        /// </summary>
        SpriteFont font1, font2 = null;
        SpriteFont font = null;
        /// <summary>
        /// Music loaded in LoadContent and played on repeat; nothing in this class stops it, even
        /// on game over or reset.
        /// </summary>
        Song tetris = null;

        /// <summary>
        /// Set at spawn when a cell the new piece needs is taken. While true, Update skips all
        /// piece logic and scrambles the grid, and Draw shows go. Only the R key sets it back to
        /// false.
        /// </summary>
        bool gameover = false;
        /// <summary>
        /// Image drawn over the grid while gameover is true.
        /// </summary>
        Oggetto go = new Oggetto();
        /// <summary>
        /// Background image, drawn first in Draw so the grid covers it.
        /// </summary>
        Oggetto sfondo = new Oggetto();
        /// <summary>
        /// Keyboard snapshot for the current Update call.
        /// </summary>
        KeyboardState tastiera = new KeyboardState();
        /// <summary>
        /// Snapshot from the previous Update call, copied from tastiera at the end of Update. A key
        /// counts as pressed only when it is down in tastiera and up here, so holding Right, Left,
        /// Up or R acts on the first call only.
        /// </summary>
        KeyboardState tastiera2 = new KeyboardState();   
        /// <summary>
        /// Playing grid indexed as [column, row], with row 0 at the top of the screen. Each cell
        /// object lives for the whole run, and the code changes only its type and texture. Rows 0
        /// to 26 take part in line clearing, while rows 27 to 29 are refilled at random during
        /// play.
        /// </summary>
        Oggetto[,] matrice = new Oggetto[10,30];
        /// <summary>
        /// Template cells for the 2 by 2 piece spawned when next is 1; only their type, 2, is read.
        /// </summary>
        Oggetto[,] to = new Oggetto[2, 2];
        /// <summary>
        /// Template cells for the four-in-a-column piece spawned when next is 0; each has type 1.
        /// </summary>
        Oggetto[] ti = new Oggetto[4];
        /// <summary>
        /// Templates whose type sets the block kind of the other pieces: ts is 3 for next 2, tz is
        /// 5 for next 3, t_t is 4 for next 4, tl is 6 for next 5 and tj is 7 for next 6.
        /// </summary>
        Oggetto ts = new Oggetto();
        Oggetto tz = new Oggetto();
        Oggetto t_t = new Oggetto();
        Oggetto tl = new Oggetto();
        Oggetto tj = new Oggetto();
        /// <summary>
        /// Image shown after four rows clear in one landing. Draw hides it again after at most 120
        /// draws.
        /// </summary>
        Oggetto tt = new Oggetto();
        /// <summary>
        /// Scratch holder for the cell whose type a move copies into another cell. The type is
        /// always read before the source cell is set to 0.
        /// </summary>
        Oggetto temp = new Oggetto();
        /// <summary>
        /// Shared source of randomness for the piece choice and for the random fills of the grid.
        /// </summary>
        Random random = new Random();
        /// <summary>
        /// Period in milliseconds of the timed drop: the piece falls on calls where the game time
        /// modulo level is below 10. It starts at 1000 and halves every ten cleared rows, down to
        /// 1.
        /// </summary>
        public int level = 1000;
        /// <summary>
        /// Level number shown in Draw; rises by one each time level is halved.
        /// </summary>
        public int n_l = 1;
        /// <summary>
        /// Total rows cleared since the start or the last reset.
        /// </summary>
        public int line_t = 0;
        /// <summary>
        /// Rows still to clear before level halves. It counts down from 10 and is set back to 10 on
        /// reaching 0.
        /// </summary>
        public int line_u = 10;
        /// <summary>
        /// Set when the current piece lands, or by a reset, to make Update clear full rows and
        /// spawn a new piece. It is cleared right after the spawn.
        /// </summary>
        public bool down = false;
        /// <summary>
        /// Score: 100 per cleared row, plus 600 when four rows clear in one landing.
        /// </summary>
        public int punt = 0;
        /// <summary>
        /// Shape of the current piece, 0 to 6, chosen at spawn. It starts at 0 to match the column
        /// piece that LoadContent places.
        /// </summary>
        public int next = 0;
        /// <summary>
        /// Orientation flags for the current piece. v1 is the spawn orientation and is set at every
        /// spawn; the move code runs the block of whichever flag is true.
        /// </summary>
        public bool v1 = true,v2=false;
        /// <summary>
        /// o1 is the first turned orientation of the column and of the pieces from next 2, 3 and 4.
        /// v2 and o2 are used only by the piece from next 4, which cycles v1, o1, v2, o2 and back
        /// to v1.
        /// </summary>
        public bool o1 = false,o2=false;
        /// <summary>
        /// Column of the current piece's anchor cell. Which cell of the piece is the anchor depends
        /// on next and the orientation flags, so every move and rotation updates x together with
        /// the cells.
        /// </summary>
        int x = 4;
        /// <summary>
        /// Row of the anchor cell; it grows as the piece falls. Some orientations keep cells above
        /// it (y - 1) or up to three rows below it (y + 3).
        /// </summary>
        int y = 0;
        /// <summary>
        /// Count of Draw calls, used to time how long tt stays visible.
        /// </summary>
        int disegni = 0;

        public Game1()
        {
            // XNA sets up the graphics device from this manager, so it must exist before
            // Initialize runs.
            graphics = new GraphicsDeviceManager(this);
            // Names passed to Content.Load, including the digit names of the cell textures, are
            // looked up under this folder.
            Content.RootDirectory = "Content";
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>


        protected override void Initialize()
        {

            // The window size and windowed mode are set before base.Initialize.
            graphics.PreferredBackBufferWidth = w;
            graphics.PreferredBackBufferHeight = h;
            graphics.IsFullScreen = false;
            graphics.ApplyChanges();
            // In XNA base.Initialize goes on to call LoadContent. It must stay after ApplyChanges
            // so that content and the SpriteBatch are made on the resized device.
            base.Initialize();
        }


        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>

        protected override void LoadContent()
        {
            // Playback starts as soon as the song is loaded, and IsRepeating then keeps it looping
            // for the rest of the run.
            tetris = Content.Load<Song>("Song");
            MediaPlayer.Play(tetris);
            MediaPlayer.IsRepeating = true;
            
            // Game over image placed over the grid. Draw shows it only while gameover is true,
            // whatever vivo holds.
            go.vivo = false;
            go.texture = Content.Load<Texture2D>("gameover");
            go.posizione = new Vector2(375, 350);
            go.origine = new Vector2(0, 0);

            // Four-row bonus image, left of the grid, kept hidden until Update sets tt.vivo.
            tt.vivo = false;
            tt.texture = Content.Load<Texture2D>("tt");
            tt.posizione = new Vector2(10, 300);
            tt.origine = new Vector2(0, 0);

            // Each template's type sets both its block kind and its texture asset, whose name is
            // the type written as digits; for example, type 3 loads the asset "3".
            ts.type = 3;
            ts.texture = Content.Load<Texture2D>("" + ts.type);
            
            tz.type= 5;
            tz.texture = Content.Load<Texture2D>("" + tz.type);
            
            t_t.type= 4;
            t_t.texture = Content.Load<Texture2D>("" + t_t.type);
    
            tl.type = 6;
            tl.texture = Content.Load<Texture2D>("" + tl.type);

            tj.type = 7;
            tj.texture = Content.Load<Texture2D>("" + tj.type);

            // Every cell of one template gets the same type, so the spawn code can copy any of
            // them.
            for (int c = 0; c < 2; c++)
                for (int d = 0; d < 2; d++)
                {
                    to[c, d] = new Oggetto();
                    to[c, d].type = 2;
                    to[c, d].texture = Content.Load<Texture2D>("" + to[c, d].type);
                }
            for (int c = 0; c < 4; c++)
            {
                ti[c] = new Oggetto();
                ti[c].type = 1;
                ti[c].texture = Content.Load<Texture2D>("" + ti[c].type);
            }
            // Every grid cell needs its own object before the loop below reads its type and sets
            // its texture and position.
            for (int c = 0; c < 10; c++)
                for (int d = 0; d < 30; d++)
                {
                    matrice[c, d] = new Oggetto();
                }

            // The SpriteBatch needs the graphics device, which exists by now because Initialize
            // has already run.
            spriteBatch = new SpriteBatch(GraphicsDevice);
            font1 = Content.Load<SpriteFont>("Font1");
            font2 = Content.Load<SpriteFont>("Font2");
            font = Content.Load<SpriteFont>("Font");
            sfondo.texture = Content.Load<Texture2D>("s1");
            sfondo.origine = new Vector2(500, 60);

            // Loads each cell's texture from its current type and lays the cells out as 20-pixel
            // squares from (370, 120). Cell [c, d] sits at (370 + 20c, 120 + 20d), so [9, 29]
            // lands at (550, 700).
            for (int c = 0; c < 10; c++)
                for (int d = 0; d < 30; d++)
                {
                    
                    // ContentManager returns the asset it has already loaded when a name comes up
                    // again, so the many later loads of these digit names reuse the same textures.
                    matrice[c, d].texture = Content.Load<Texture2D>("" + matrice[c, d].type);
                    matrice[c, d].origine = new Vector2(0, 0);
                    matrice[c, d].posizione = new Vector2(370 + 20 * c, 120 + d * 20);
                } 


            // Places the first piece: four type-1 cells in column x = 4, rows 0 to 3. The loop
            // runs once, with c = x. With next at 0, v1 true and y at 0, this matches what the
            // column piece's move code expects, so play starts without a spawn.
            for (int c = x; c < x + 1; c++)
                for (int d = 0; d < 4; d++)
                {
                    matrice[c, d].type = ti[d].type;
                    matrice[c, d].texture = Content.Load<Texture2D>("" + matrice[c, d].type);
                    // down stays false, so the first Update call moves this piece instead of
                    // spawning another.
                    down = false;
                } 

        }


        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>

        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // Total game time in whole milliseconds. The timed events test it with a remainder, so
            // they fire only on calls whose time fits, such as an exact multiple of 100 or 3500.
            int ms = (int)gameTime.TotalGameTime.TotalMilliseconds;
            // ms1 is a local set to 0 on every call, so the test ms - ms1 > 500 in the rotations
            // of the next-4 piece holds once more than 500 ms of game time have passed. Assigning
            // ms to ms1 after a rotation makes that test false for the rest of the call.
            int ms1 = 0;


            // Exit asks the game to close, but Update still runs to its end on this call.
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed)
                this.Exit();

            // Read once per call; every key test below uses this snapshot, together with tastiera2
            // to detect new presses.
            tastiera = Keyboard.GetState();
            // Random 
            if (gameover == true && ms % 100 == 0)
            {
                // After game over, any call whose time is an exact multiple of 100 ms refills all
                // 300 cells with random kinds 1 to 7 (the upper bound 8 of Next is excluded). The
                // grid keeps changing this way until R is pressed.
                for (int c = 0; c < 10; c++)
                    for (int d = 0; d < 30; d++)
                    {
                        matrice[c, d].type = random.Next(1, 8);
                        matrice[c, d].texture = Content.Load<Texture2D>("" + matrice[c, d].type);
                    }
            }

            // Enter is tested on every call, during play and after game over, and acts while held,
            // not only on a new press.
            if (tastiera.IsKeyDown(Keys.Enter))
            {
                this.Exit();
            }


             // Reset

            if (tastiera.IsKeyDown(Keys.R) && tastiera2.IsKeyUp(Keys.R))
            {
                // R clears rows 0 to 26 only; rows 27 to 29 keep their types. The score, level and
                // row counters go back to their start values. Setting down makes the play block
                // below spawn a fresh piece on this same call.
                for (int c = 0; c < 10; c++)
                    for (int d = 0; d < 27; d++)
                    {
                        matrice[c, d].type = 0;
                        matrice[c, d].texture = Content.Load<Texture2D>("" + matrice[c, d].type);
                    }

                punt = 0;
                n_l = 1;
                level = 1000;
                line_t = 0;
                line_u = 10;
                gameover = false;
                down = true;
                
            }


            // With gameover set, this whole block is skipped, so the piece stops moving and the
            // random fill above is the only change to the grid.
            if (gameover == false)
            {
                // Landing step: full rows are cleared first and the new piece is spawned after, so
                // the spawn sees the grid with those rows removed.
                if (down == true)
                {
                    // A new piece always starts in orientation v1, so the flags left by the last
                    // piece are reset here.
                    v1=true;
                    v2 = false;
                    o1 = false;
                    o2 = false;
                    // Rows cleared in this landing, counted for the four-row bonus.
                    int check = 0;
                    // Rows are scanned from top to bottom, 0 to 26. After a full row d is removed,
                    // row d holds the old row d - 1, which was already scanned and found not full,
                    // so the scan can go on at d + 1 without missing a row.
                    for (int d = 0; d < 27; d++)
                    {
                        // The product is 0 if any cell is empty and nonzero only when all ten are
                        // filled. With kinds up to 7 it is at most 7^10 = 282,475,249, which fits
                        // in an int.
                        int t = matrice[0, d].type * matrice[1, d].type * matrice[2, d].type * matrice[3, d].type * matrice[4, d].type *
                        matrice[5, d].type * matrice[6, d].type * matrice[7, d].type * matrice[8, d].type * matrice[9, d].type;

                        if (t != 0)
                        {
                            // Removes row d by giving every row from d up to 1 the types of the
                            // row above it, working upward so each source row is read before it is
                            // overwritten. For d = 20, row 20 takes row 19, row 19 takes row 18,
                            // and so on.
                            for (int e = d; e >= 0; e--)
                                for (int a = 0; a < 10; a++)
                                {
                                    // Row 0 has no row above it, so it is emptied.
                                    matrice[a, e].type = e > 0 ? matrice[a, e - 1].type : 0;
                                    matrice[a, e].texture = Content.Load<Texture2D>("" + matrice[a, e].type);
                                }
                            punt = punt + 100;
                            check++;
                            // line_t and line_u change once per row, so a multi-row clear can
                            // cross a level boundary partway through the scan.
                            line_t++;
                            line_u--;
                            // On every tenth row since the last level change, level halves by
                            // integer division: 1000, 500, 250, 125, 62, 31, 15, 7, 3, 1. At level
                            // 1 the test level >= 2 fails, so only line_u is reset and n_l stops
                            // at 10.
                            if (line_u == 0 && level >= 2)
                            {
                                // From level 7 on (n_l 8), ms % level is always below 10, so the
                                // timed drop fires on every Update call. At level 15 it fires when
                                // the remainder is 0 to 9, which is 10 of every 15 ms.
                                level = level / 2;
                                line_u = 10;
                                n_l++;
                            }
                            else 
                            {
                                if (line_u == 0)
                                    line_u = 10;
                            }
                        }
                    }

                    // Exactly four rows in one landing adds 600 to the 400 already scored, 1000 in
                    // all, and shows tt.
                    if (check == 4)
                    {
                        tt.vivo = true;
                        punt = punt + 600;
                    }

                    // Picks the shape of the new piece; random.Next(0, 7) returns 0 to 6. The same
                    // value selects the spawn branch below and, on later frames, the matching
                    // movement branch, so next must not change until the piece lands.
                    next = random.Next(0, 7);

                    // Each spawn branch puts the anchor at column 4, row 0 and writes the piece's
                    // four cells, setting gameover if a needed cell is taken. The move code
                    // further down then runs for the new piece on this same call.
                    if (next == 0)
                    {
                        x = 4;
                        y = 0;
                        //    Scendi

                        for (int c = 0; c < 4; c++)
                        {
                            // The column is written cell by cell from row 0 down. At the first
                            // taken cell it sets gameover and stops, so the rows above that cell
                            // already hold the piece.
                            if (matrice[x, c].type != 0)
                            {
                                gameover = true;
                                break;
                            }

                            matrice[x, c].type = ti[c].type;
                            matrice[x, c].texture = Content.Load<Texture2D>("" + matrice[x, c].type);
                        }

                    }
                    else
                        if (next == 1)
                        {
                            x = 4;
                            y = 0;

                            // Scendo
                            for (int c = 0; c < 2; c++)
                                for (int d = 0; d < 2; d++)
                                {
                                    // Each cell of the 2 by 2 piece is tested on its own: free
                                    // cells are written and any taken cell sets gameover, so a
                                    // partly blocked spawn still writes its free cells.
                                    if (matrice[x + c, y + d].type != 0)
                                    {
                                        gameover = true;
                                    }
                                    else
                                    {
                                        matrice[x + c, y + d].type = to[c, d].type;
                                        matrice[x + c, y + d].texture = Content.Load<Texture2D>("" + matrice[x + c, y + d].type);
                                    }
                                }
                        }
                        else
                            if (next == 2)
                            {
                                // Cells (x, y), (x, y + 1), (x + 1, y + 1) and (x + 1, y + 2) form
                                // two columns, the left one a row higher. All four are tested
                                // before any is written, so a blocked spawn writes nothing.
                                x = 4;
                                y = 0;

                                // Scendo
                                if (matrice[x, y].type == 0 && matrice[x, y + 1].type == 0 && matrice[x + 1, y + 1].type == 0 && matrice[x + 1, y + 2].type == 0)
                                {
                                    matrice[x, y].type = ts.type;
                                    matrice[x, y].texture = Content.Load<Texture2D>("" + matrice[x, y].type);
                                    matrice[x, y + 1].type = ts.type;
                                    matrice[x, y + 1].texture = Content.Load<Texture2D>("" + matrice[x, y + 1].type);
                                    matrice[x + 1, y + 1].type = ts.type;
                                    matrice[x + 1, y + 1].texture = Content.Load<Texture2D>("" + matrice[x + 1, y + 1].type);
                                    matrice[x + 1, y + 2].type = ts.type;
                                    matrice[x + 1, y + 2].texture = Content.Load<Texture2D>("" + matrice[x + 1, y + 2].type);
                                }
                                else
                                    gameover = true;
                            }
                            else
                                if (next == 3)
                                {
                                    // Mirror of the shape above, with cells (x + 1, y), (x + 1, y
                                    // + 1), (x, y + 1) and (x, y + 2); here the right column is
                                    // higher.
                                    x = 4;
                                    y = 0;

                                    // Scendo
                                    if (matrice[x + 1, y].type == 0 && matrice[x + 1, y + 1].type == 0 && matrice[x, y + 1].type == 0 && matrice[x, y + 2].type == 0)
                                    {
                                        matrice[x + 1, y].type = tz.type;
                                        matrice[x + 1, y].texture = Content.Load<Texture2D>("" + matrice[x + 1, y].type);
                                        matrice[x + 1, y + 1].type = tz.type;
                                        matrice[x + 1, y + 1].texture = Content.Load<Texture2D>("" + matrice[x + 1, y + 1].type);
                                        matrice[x, y + 1].type = tz.type;
                                        matrice[x, y + 1].texture = Content.Load<Texture2D>("" + matrice[x, y + 1].type);
                                        matrice[x, y + 2].type = tz.type;
                                        matrice[x, y + 2].texture = Content.Load<Texture2D>("" + matrice[x, y + 2].type);
                                    }
                                    else
                                        gameover = true;
                                }
                                else
                                    if (next == 4)
                                    {
                                        // A row of three at y, from x to x + 2, with one cell at
                                        // (x + 1, y + 1) under its middle.
                                        x = 4;
                                        y = 0;

                                        // Scendo
                                        if (matrice[x, y].type == 0 && matrice[x + 2, y].type == 0 && matrice[x + 1, y + 1].type == 0 && matrice[x + 1, y].type == 0 )
                                        {
                                            matrice[x, y].type = t_t.type;
                                            matrice[x, y].texture = Content.Load<Texture2D>("" + matrice[x, y].type);
                                            matrice[x + 1, y].type = t_t.type;
                                            matrice[x + 1, y].texture = Content.Load<Texture2D>("" + matrice[x + 1, y].type);
                                            matrice[x + 1, y + 1].type = t_t.type;
                                            matrice[x + 1, y + 1].texture = Content.Load<Texture2D>("" + matrice[x + 1, y + 1].type);
                                            matrice[x + 2, y].type = t_t.type;
                                            matrice[x + 2, y].texture = Content.Load<Texture2D>("" + matrice[x + 2, y].type);
                                        }
                                        else
                                            gameover = true;
                                    }
                                    else 
                                        if (next == 5)
                                        {
                                            // A row of three on y + 1, from x to x + 2, with one
                                            // cell at (x + 2, y) above its right end.
                                            x = 4;
                                            y = 0;

                                            // Scendo
                                            if(matrice[x,y+1].type == 0 && matrice[x+1,y+1].type == 0 && matrice[x+2,y+1].type == 0 && matrice[x+2,y].type == 0)
                                            {
                                            matrice[x+2 ,y].type = tl.type;
                                            matrice[x+2 ,y].texture = Content.Load<Texture2D>("" + matrice[x + 2, y].type);
                                            matrice[x, y + 1].type = tl.type;
                                            matrice[x, y+1].texture = Content.Load<Texture2D>("" + matrice[x, y+1].type);
                                            matrice[x+1 ,y+1].type = tl.type;
                                            matrice[x+1 ,y+1].texture = Content.Load<Texture2D>("" + matrice[x+1, y+1].type);
                                            matrice[x + 2, y + 1].type = tl.type;
                                            matrice[x + 2, y + 1].texture = Content.Load<Texture2D>("" + matrice[x + 2, y + 1].type);
                                            }
                                            else
                                                gameover = true;
                                        }
                                        else
                                            if (next == 6)
                                            {
                                                // A row of three on y + 1, with one cell at (x, y)
                                                // above its left end.
                                                x = 4;
                                                y = 0;

                                                // Scendo
                                                if (matrice[x, y + 1].type == 0 && matrice[x + 1, y + 1].type == 0 && matrice[x + 2, y + 1].type == 0 && matrice[x, y].type == 0)
                                                {
                                                    matrice[x, y].type = tj.type;
                                                    matrice[x, y].texture = Content.Load<Texture2D>("" + matrice[x, y].type);
                                                    matrice[x, y+1].type = tj.type;
                                                    matrice[x, y+1].texture = Content.Load<Texture2D>("" + matrice[x, y+1].type);
                                                    matrice[x+1 ,y+1].type = tj.type;
                                                    matrice[x+1 ,y+1].texture = Content.Load<Texture2D>("" + matrice[x+1, y+1].type);
                                                    matrice[x + 2, y + 1].type = tj.type;
                                                    matrice[x + 2, y + 1].texture = Content.Load<Texture2D>("" + matrice[x + 2, y + 1].type);
                                                }
                                                else
                                                    gameover = true;
                                            }

                        // Cleared even when the spawn failed; the landing step then runs again
                        // only when this piece lands or R is pressed.
                        down = false;

                }

                // Move step, run on every call while the game is on. next picks the shape, the
                // orientation flags pick the block, and inside each block the keys act in a fixed
                // order on the cells around x, y. Each move writes only the cells the piece gains
                // and empties only the cells it leaves, after checking that the gained cells are
                // free.
                if (next == 0)
                {
                    // Upright column: cells (x, y) to (x, y + 3).
                    if (v1 == true)
                    {
                        // Giu

                        if (((tastiera.IsKeyDown(Keys.Down) && y < 25) || ms % level / 10 == 0) && matrice[x, y + 4].type == 0)
                        {
                            // Falling one row moves only the top cell, to just under the bottom at
                            // y + 4.
                            temp = matrice[x, y];
                            matrice[x, y + 4].type = temp.type;
                            matrice[x, y + 4].texture = Content.Load<Texture2D>("" + matrice[x, y + 4].type);
                            matrice[x, y].type = 0;
                            matrice[x, y].texture = Content.Load<Texture2D>("" + matrice[x, y].type);
                            // After the move the piece covers rows y + 1 to y + 4, so row y + 5 is
                            // the cell just beneath it. If that cell is taken the piece has
                            // landed. y follows the piece down either way, so the keys tested
                            // after the fall act on the rows it now covers. The Down key limit y <
                            // 25 keeps y + 5 at most 29, the last row.
                            if (matrice[x, y + 5].type != 0)
                                down = true;
                            y++;
                        }
                        // A timed drop, like Down, moves the piece only onto free cells. Where
                        // they are taken, the piece has come to rest there and lands.
                        else if (ms % level / 10 == 0)
                            down = true;

                        // Destra

                        if (tastiera.IsKeyDown(Keys.Right) && tastiera2.IsKeyUp(Keys.Right))
                        {
                            // All four cells in column x + 1 must be free, and x < 9 keeps x + 1
                            // on the grid.
                            if (x < 9 && matrice[x + 1, y].type == 0 && matrice[x + 1, 3 + y].type == 0 && matrice[x + 1, 1 + y].type == 0 && matrice[x + 1, 2 + y].type == 0 )
                            {
                                // Every cell moves one column right; since the whole target column
                                // was checked free, the order of the rows does not matter.
                                for (int c = 0; c < 4; c++)
                                {
                                    temp = matrice[x, c + y];
                                    matrice[x + 1, c + y].type = temp.type;
                                    matrice[x + 1, c + y].texture = Content.Load<Texture2D>("" + matrice[x + 1, c + y].type);
                                    matrice[x, c + y].type = 0;
                                    matrice[x, c + y].texture = Content.Load<Texture2D>("" + matrice[x, c + y].type);
                                }
                                x++;
                            }
                        }

                        if (x == 10)
                            x = 9;

                        // Sinistra

                        if (tastiera.IsKeyDown(Keys.Left) && tastiera2.IsKeyUp(Keys.Left))
                        {
                            // Mirror of the right move; x > 0 keeps x - 1 on the grid.
                            if (x > 0 && matrice[x - 1, y].type == 0 && matrice[x - 1, 3 + y].type == 0 && matrice[x - 1, 1 + y].type == 0 && matrice[x - 1, 2 + y].type == 0 )
                            {
                                for (int c = 0; c < 4; c++)
                                {
                                    temp = matrice[x, c + y];
                                    matrice[x - 1, c + y].type = temp.type;
                                    matrice[x - 1, c + y].texture = Content.Load<Texture2D>("" + matrice[x - 1, c + y].type);
                                    matrice[x, c + y].type = 0;
                                    matrice[x, c + y].texture = Content.Load<Texture2D>("" + matrice[x, c + y].type);
                                }
                                x--;
                            }
                        }

                        // Ruotazione
                        if (tastiera.IsKeyDown(Keys.Up) && tastiera2.IsKeyUp(Keys.Up))
                        {
                            //    ruoto dritto  -----              
                            if (x <= 6 && matrice[x + 1, y].type == 0 && matrice[x + 2, y].type == 0 && matrice[x + 3, y].type == 0)
                            {
                                // Turning flat keeps the top cell (x, y) and lays the other three
                                // to its right on row y; x <= 6 keeps x + 3 within column 9. The
                                // turn uses y as already changed by any fall earlier in this call.
                                // If the needed cells are taken, nothing turns.
                                for (int i = 1; i <= 3; i++)
                                {
                                    matrice[x, i + y].type = 0;
                                    matrice[x, i + y].texture = Content.Load<Texture2D>("" + matrice[x, i + y].type);
                                    matrice[x + i, y].type = 1;
                                    matrice[x + i, y].texture = Content.Load<Texture2D>("" + matrice[x + i, y].type);
                                }
                                // The o1 block takes over this piece from the next call on, since
                                // it sits in the else of the v1 test.
                                v1 = false;
                                o1 = true;
                            }
                            else
                            {
                                // Near the right edge the row is shifted left so it ends at column
                                // 9. At x = 7 the cells become 6 to 9 and x becomes 6.
                                if (x == 7 && matrice[x + 1, y].type == 0 && matrice[x + 2, y].type == 0 && matrice[x - 1, y].type == 0)
                                {
                                    for (int i = 1; i <= 3; i++)
                                    {
                                        matrice[x, i + y].type = 0;
                                        matrice[x, i + y].texture = Content.Load<Texture2D>("" + matrice[x, i + y].type);
                                    }
                                    matrice[x + 1, y].type = 1;
                                    matrice[x + 1, y].texture = Content.Load<Texture2D>("" + matrice[x + 1, y].type);
                                    matrice[x + 2, y].type = 1;
                                    matrice[x + 2, y].texture = Content.Load<Texture2D>("" + matrice[x + 2, y].type);
                                    matrice[x - 1, y].type = 1;
                                    matrice[x - 1, y].texture = Content.Load<Texture2D>("" + matrice[x - 1, y].type);
                                    x--;
                                    v1 = false;
                                    o1 = true;
                                }
                                else
                                {
                                    // At x = 8 the new cells are 6, 7 and 9 next to the kept cell
                                    // in 8, and x becomes 6.
                                    if (x == 8 && matrice[x + 1, y].type == 0 && matrice[x - 2, y].type == 0 && matrice[x - 1, y].type == 0)
                                    {
                                        for (int i = 1; i <= 3; i++)
                                        {
                                            matrice[x, i + y].type = 0;
                                            matrice[x, i + y].texture = Content.Load<Texture2D>("" + matrice[x, i + y].type);
                                        }
                                        matrice[x + 1, y].type = 1;
                                        matrice[x + 1, y].texture = Content.Load<Texture2D>("" + matrice[x + 1, y].type);
                                        matrice[x - 2, y].type = 1;
                                        matrice[x - 2, y].texture = Content.Load<Texture2D>("" + matrice[x - 2, y].type);
                                        matrice[x - 1, y].type = 1;
                                        matrice[x - 1, y].texture = Content.Load<Texture2D>("" + matrice[x - 1, y].type);
                                        x -= 2;
                                        v1 = false;
                                        o1 = true;
                                    }
                                    else
                                    {
                                        // At x = 9 all three new cells lie to the left, in columns
                                        // 6 to 8, and x becomes 6.
                                        if (x == 9 && matrice[x - 1, y].type == 0 && matrice[x - 2, y].type == 0 && matrice[x - 3, y].type == 0)
                                        {
                                            for (int i = 1; i <= 3; i++)
                                            {
                                                matrice[x, i + y].type = 0;
                                                matrice[x, i + y].texture = Content.Load<Texture2D>("" + matrice[x, i + y].type);
                                            }
                                            matrice[x - 3, y].type = 1;
                                            matrice[x - 3, y].texture = Content.Load<Texture2D>("" + matrice[x - 3, y].type);
                                            matrice[x - 2, y].type = 1;
                                            matrice[x - 2, y].texture = Content.Load<Texture2D>("" + matrice[x - 2, y].type);
                                            matrice[x - 1, y].type = 1;
                                            matrice[x - 1, y].texture = Content.Load<Texture2D>("" + matrice[x - 1, y].type);
                                            x -= 3;
                                            v1 = false;
                                            o1 = true;
                                        }
                                    }
                                }

                            }
                        }


                        if (x < 0)
                            x = 0;
                    }
                    else
                    {
                        // Ruoto di 90
                        if (o1 == true)
                        {
                            // Giu
                            if (((tastiera.IsKeyDown(Keys.Down) && y < 26) || ms % level / 10 == 0) && matrice[x, y + 1].type == 0 && matrice[x + 1, y + 1].type == 0 && matrice[x + 2, y + 1].type == 0 && matrice[x + 3, y + 1].type == 0)
                            {
                                // Flat row at y, from x to x + 3: falling empties each cell of row
                                // y and fills the cell below it.
                                for (int d = 0; d < 4; d++)
                                {
                                    matrice[x + d, y].type = 0;
                                    matrice[x + d, y].texture = Content.Load<Texture2D>("" + matrice[x + d, y].type);
                                    matrice[x + d, y + 1].type = 1;
                                    matrice[x + d, y + 1].texture = Content.Load<Texture2D>("" + matrice[x + d, y + 1].type);
                                }
                                // The piece has landed if any cell under the new row, on y + 2
                                // counted from the old y, is taken.
                                if (matrice[x, y + 2].type != 0 || matrice[x + 1, y + 2].type != 0 || matrice[x + 2, y + 2].type != 0 || matrice[x + 3, y + 2].type != 0)
                                    down = true;
                                y++;
                            }
                            else if (ms % level / 10 == 0)
                                down = true;

                            // Destra
                            if (tastiera.IsKeyDown(Keys.Right) && tastiera2.IsKeyUp(Keys.Right))
                            {
                                // Moves the left end to x + 4. x < 6 keeps that within column 9,
                                // so a row starting at 5 ends at 9 after the move.
                                if (x < 6 && matrice[x + 4, y].type == 0)
                                {
                                    matrice[x, y].type = 0;
                                    matrice[x, y].texture = Content.Load<Texture2D>("" + matrice[x, y].type);
                                    matrice[x + 4, y].type = 1;
                                    matrice[x + 4, y].texture = Content.Load<Texture2D>("" + matrice[x + 4, y].type);
                                    x++;
                                }
                            }

                            if (x == 10)
                                x = 9;

                            // Sinistra
                            if (tastiera.IsKeyDown(Keys.Left) && tastiera2.IsKeyUp(Keys.Left))
                            {
                                // Moves the right end, at x + 3, to x - 1.
                                if (x > 0 && matrice[x - 1, y].type == 0)
                                {
                                    matrice[x + 3, y].type = 0;
                                    matrice[x + 3, y].texture = Content.Load<Texture2D>("" + matrice[x + 3, y].type);
                                    matrice[x - 1, y].type = 1;
                                    matrice[x - 1, y].texture = Content.Load<Texture2D>("" + matrice[x - 1, y].type);
                                    x--;
                                }
                            }

                            // Ruotazione
                            if (tastiera.IsKeyDown(Keys.Up) && tastiera2.IsKeyUp(Keys.Up))
                            {
                                // Back to upright: the left cell (x, y) becomes the top and x
                                // stays, so the three cells under it must be free.
                                if (matrice[x, y + 1].type == 0 && matrice[x, y + 2].type == 0 && matrice[x, y + 3].type == 0)
                                {
                                    for (int i = 1; i <= 3; i++)
                                    {
                                        matrice[x, i + y].type = 1;
                                        matrice[x, i + y].texture = Content.Load<Texture2D>("" + matrice[x, i + y].type);
                                        matrice[x + i, y].type = 0;
                                        matrice[x + i, y].texture = Content.Load<Texture2D>("" + matrice[x + i, y].type);
                                    }
                                    v1 = true;
                                    o1 = false;
                                }
                            }


                        }
                    }
                }
                else
                {
                    // 2 by 2 piece with its top-left cell at (x, y) and no rotation. Its keys act
                    // in the order Right, Down, Left.
                    if (next == 1)
                    {
                        //blocco o 


                        // Destra

                        if (tastiera.IsKeyDown(Keys.Right) && tastiera2.IsKeyUp(Keys.Right))
                        {
                            // Moves the left column to x + 2; x < 8 keeps the piece within columns
                            // 8 and 9 at most.
                            if (x < 8 && matrice[x + 2, y].type == 0 && matrice[x + 2, y + 1].type == 0)
                            {
                                temp = matrice[x, y];
                                matrice[x + 2, y].type = temp.type;
                                matrice[x + 2, y].texture = Content.Load<Texture2D>("" + matrice[x + 2, y].type);
                                matrice[x, y].type = 0;
                                matrice[x, y].texture = Content.Load<Texture2D>("" + matrice[x, y].type);
                                temp = matrice[x, y + 1];
                                matrice[x + 2, y + 1].type = temp.type;
                                matrice[x + 2, y + 1].texture = Content.Load<Texture2D>("" + matrice[x + 2, y + 1].type);
                                matrice[x, y + 1].type = 0;
                                matrice[x, y + 1].texture = Content.Load<Texture2D>("" + matrice[x, y + 1].type);
                                x++;
                            }
                        }

                        if (x == 9)
                            x = 8;

                        // Giu
                        if (((tastiera.IsKeyDown(Keys.Down) && y < 27) || ms % level / 10 == 0) && matrice[x, y + 2].type == 0 && matrice[x + 1, y + 2].type == 0)
                        {
                            // Falling moves the top row to y + 2. The Down key limit y < 27 keeps
                            // the landing test on y + 3 at row 29 or above.
                            for (int c = 0; c < 2; c++)
                            {
                                temp = matrice[x + c, y];
                                matrice[x + c, y + 2].type = temp.type;
                                matrice[x + c, y + 2].texture = Content.Load<Texture2D>("" + matrice[x + c, y + 2].type);
                                matrice[x + c, y].type = 0;
                                matrice[x + c, y].texture = Content.Load<Texture2D>("" + matrice[x + c, y].type);
                            }
                            if (matrice[x, y + 3].type != 0 || matrice[x + 1, y + 3].type != 0)
                                down = true;
                            y++;
                        }
                        else if (ms % level / 10 == 0)
                            down = true;

                        // Sinistra

                        if (tastiera.IsKeyDown(Keys.Left) && tastiera2.IsKeyUp(Keys.Left))
                        {
                            // Moves the right column, at x + 1, to x - 1.
                            if (x > 0 && matrice[x - 1, y].type == 0 && matrice[x - 1, y + 1].type == 0)
                            {
                                temp = matrice[x + 1, y];
                                matrice[x - 1, y].type = temp.type;
                                matrice[x - 1, y].texture = Content.Load<Texture2D>("" + matrice[x - 1, y].type);
                                matrice[x + 1, y].type = 0;
                                matrice[x + 1, y].texture = Content.Load<Texture2D>("" + matrice[x + 1, y].type);
                                temp = matrice[x + 1, y + 1];
                                matrice[x - 1, y + 1].type = temp.type;
                                matrice[x - 1, y + 1].texture = Content.Load<Texture2D>("" + matrice[x - 1, y + 1].type);
                                matrice[x + 1, y + 1].type = 0;
                                matrice[x + 1, y + 1].texture = Content.Load<Texture2D>("" + matrice[x + 1, y + 1].type);
                                x--;
                            }
                        }

                        if (x < 0)
                            x = 0;
                    }
                    else
                    {
                        if (next == 2)
                        {
                            // Shape from next 2. In v1 its cells are (x, y), (x, y + 1), (x + 1, y
                            // + 1) and (x + 1, y + 2).
                            if (v1 == true)
                            {
                                // Destra
                                if (tastiera.IsKeyDown(Keys.Right) && tastiera2.IsKeyUp(Keys.Right))
                                {
                                    // Moving right, (x, y) goes to (x + 1, y), (x, y + 1) to (x +
                                    // 2, y + 1) and (x + 1, y + 2) to (x + 2, y + 2), while (x +
                                    // 1, y + 1) stays in the piece. x < 8 keeps x + 2 on the grid.
                                    if (x < 8 && matrice[x + 2, y + 1].type == 0 && matrice[x + 2, y + 2].type == 0 && matrice[x + 1, y].type == 0)
                                    {
                                        temp = matrice[x, y];
                                        matrice[x+1, y].type = temp.type;
                                        matrice[x+1, y].texture = Content.Load<Texture2D>("" + matrice[x+1, y].type);
                                        matrice[x, y].type = 0;
                                        matrice[x, y].texture = Content.Load<Texture2D>("" + matrice[x, y].type);
                                        temp = matrice[x,y+1];
                                        matrice[x + 2, y+1].type = temp.type;
                                        matrice[x + 2, y+1].texture = Content.Load<Texture2D>("" + matrice[x + 2, y+1].type);
                                        matrice[x, y + 1].type = 0;
                                        matrice[x, y + 1].texture = Content.Load<Texture2D>("" + matrice[x, y+1].type);
                                        temp = matrice[x +1, y + 2];
                                        matrice[x + 2, y + 2].type = temp.type;
                                        matrice[x + 2, y + 2].texture = Content.Load<Texture2D>("" + matrice[x + 2, y + 2].type);
                                        matrice[x +1, y + 2].type = 0;
                                        matrice[x +1, y + 2].texture = Content.Load<Texture2D>("" + matrice[x+1, y + 2].type);
                                        x++;
                                    }
                                }

                                if (x == 9)
                                    x = 8;

                                // Sinistra
                                if (tastiera.IsKeyDown(Keys.Left) && tastiera2.IsKeyUp(Keys.Left))
                                {
                                    // Mirror of the right move: the three cells tested are the
                                    // ones the piece gains, in columns x - 1 and x.
                                    if (x > 0 && matrice[x - 1, y].type == 0 && matrice[x - 1, y + 1].type == 0 && matrice[x, y + 2].type == 0)
                                    {
                                        temp = matrice[x, y];
                                        matrice[x - 1, y].type = temp.type;
                                        matrice[x - 1, y].texture = Content.Load<Texture2D>("" + matrice[x - 1, y].type);
                                        matrice[x, y].type = 0;
                                        matrice[x, y].texture = Content.Load<Texture2D>("" + matrice[x, y].type);
                                        temp = matrice[x + 1, y + 1];
                                        matrice[x - 1, y + 1].type = temp.type;
                                        matrice[x - 1, y + 1].texture = Content.Load<Texture2D>("" + matrice[x - 1, y + 1].type);
                                        matrice[x + 1, y + 1].type = 0;
                                        matrice[x + 1, y + 1].texture = Content.Load<Texture2D>("" + matrice[x + 1, y + 1].type);
                                        temp = matrice[x + 1, y + 2];
                                        matrice[x, y + 2].type = temp.type;
                                        matrice[x, y + 2].texture = Content.Load<Texture2D>("" + matrice[x, y + 2].type);
                                        matrice[x + 1, y + 2].type = 0;
                                        matrice[x + 1, y + 2].texture = Content.Load<Texture2D>("" + matrice[x + 1, y + 2].type);
                                        x--;
                                    }
                                }

                                if (x < 0)
                                    x = 0;

                                // Giu
                                if (((tastiera.IsKeyDown(Keys.Down) && y < 26) || ms % level / 10 == 0) && matrice[x, y + 2].type == 0 && matrice[x + 1, y+3].type == 0)
                                {
                                    // Only the top cell of each column moves: (x, y) to (x, y + 2)
                                    // and (x + 1, y + 1) to (x + 1, y + 3).
                                    temp = matrice[x, y];
                                    matrice[x, y + 2].type = temp.type;
                                    matrice[x, y + 2].texture = Content.Load<Texture2D>("" + matrice[x, y + 2].type);
                                    matrice[x, y].type = 0;
                                    matrice[x, y].texture = Content.Load<Texture2D>("" + matrice[x, y].type);
                                    temp = matrice[x + 1, y + 1];
                                    matrice[x + 1, y + 3].type = temp.type;
                                    matrice[x + 1, y + 3].texture = Content.Load<Texture2D>("" + matrice[x + 1, y + 3].type);
                                    matrice[x + 1, y + 1].type = 0;
                                    matrice[x + 1, y + 1].texture = Content.Load<Texture2D>("" + matrice[x + 1, y + 1].type);
                                    // The piece has landed if the cell under either column is
                                    // taken. The Down key limit y < 26 keeps y + 4 at 29 or less.
                                    if (matrice[x, y + 3].type != 0 || matrice[x + 1, y + 4].type != 0)
                                        down = true;
                                    y++;
                                }
                                else if (ms % level / 10 == 0)
                                    down = true;

                                // Ruotazione 
                                if (tastiera.IsKeyDown(Keys.Up) && tastiera2.IsKeyUp(Keys.Up))
                                {
                                    // Primo passaggio
                                    if (x <= 7 && matrice[x + 1, y].type == 0 && matrice[x + 2, y].type == 0)
                                    {
                                        // Turns flat: (x + 1, y) and (x + 2, y) are filled and (x,
                                        // y) and (x + 1, y + 2) emptied, leaving the top row at x
                                        // + 1, x + 2 and the bottom row at x, x + 1. x moves by 2
                                        // to the right end of the top row, the anchor the o1 block
                                        // uses.
                                        temp = matrice[x, y];
                                        matrice[x + 1, y].type = temp.type;
                                        matrice[x + 1, y].texture = Content.Load<Texture2D>("" + matrice[x + 1, y].type);
                                        matrice[x + 2, y].type = temp.type;
                                        matrice[x + 2, y].texture = Content.Load<Texture2D>("" + matrice[x + 2, y].type);
                                        matrice[x, y].type = 0;
                                        matrice[x, y].texture = Content.Load<Texture2D>("" + matrice[x, y].type);
                                        matrice[x + 1, y + 2].type = 0;
                                        matrice[x + 1, y + 2].texture = Content.Load<Texture2D>("" + matrice[x + 1, y + 2].type);
                                        x += 2;
                                        o1 = true;
                                        v1 = false;
                                    }
                                    // This is a separate if, not an else. It also runs right after
                                    // the turn above when that turn moved x from 6 to 8, but then
                                    // (x - 1, y + 1) belongs to the piece, so the test fails and
                                    // nothing more changes.
                                    if (x == 8)
                                    {
                                        // At column 8 the upright shape covers columns 8 and 9, so
                                        // the flat shape is built one column further left. This
                                        // fills (9, y) and (7, y + 1) and empties (9, y + 1) and
                                        // (9, y + 2), giving a top row at 8, 9, a bottom row at 7,
                                        // 8, and x = 9.
                                        if( matrice[x +1, y].type == 0 && matrice[x - 1, y+1].type == 0 )
                                        {
                                            temp = matrice[x, y];
                                            matrice[x + 1, y].type = temp.type;
                                            matrice[x + 1, y].texture = Content.Load<Texture2D>("" + matrice[x + 1 , y].type);
                                            matrice[x - 1, y + 1].type = temp.type;
                                            matrice[x - 1, y + 1].texture = Content.Load<Texture2D>("" + matrice[x - 1, y + 1].type);
                                            matrice[x + 1, y + 1].type = 0;
                                            matrice[x + 1, y + 1].texture = Content.Load<Texture2D>("" + matrice[x + 1, y + 1].type);
                                            matrice[x + 1, y + 2].type = 0;
                                            matrice[x + 1, y + 2].texture = Content.Load<Texture2D>("" + matrice[x + 1, y + 2].type);
                                            x++;
                                            o1 = true;
                                            v1 = false;
                                            
                                        }
                                    }

                                }
                                
                            }
                            else
                            {
                                //  Ruoto 90
                                if (o1 == true)
                                {
                                    // Giu
                                    if (((tastiera.IsKeyDown(Keys.Down) && y < 27) || ms % level / 10 == 0) && matrice[x, y + 1].type == 0 && matrice[x - 1, y + 2].type == 0 && matrice[x - 2, y + 2].type == 0)
                                    {
                                        // Flat shape anchored at the right end of its top row: (x,
                                        // y), (x - 1, y), (x - 1, y + 1), (x - 2, y + 1). Falling
                                        // fills (x, y + 1), (x - 1, y + 2) and (x - 2, y + 2) and
                                        // empties (x, y), (x - 1, y) and (x - 2, y + 1).
                                        temp = matrice[x, y];
                                        matrice[x, y + 1].type = temp.type;
                                        matrice[x, y + 1].texture = Content.Load<Texture2D>("" + matrice[x, y + 1].type);
                                        matrice[x - 1, y + 2].type = temp.type;
                                        matrice[x - 1, y + 2].texture = Content.Load<Texture2D>("" + matrice[x - 1, y + 2].type);
                                        matrice[x - 2, y + 2].type = temp.type;
                                        matrice[x - 2, y + 2].texture = Content.Load<Texture2D>("" + matrice[x - 2, y + 2].type);
                                        matrice[x, y].type = 0;
                                        matrice[x, y].texture = Content.Load<Texture2D>("" + matrice[x, y].type);
                                        matrice[x - 1, y].type = 0;
                                        matrice[x - 1, y].texture = Content.Load<Texture2D>("" + matrice[x - 1, y].type);
                                        matrice[x - 2, y + 1].type = 0;
                                        matrice[x - 2, y + 1].texture = Content.Load<Texture2D>("" + matrice[x - 2, y + 1].type);
                                        // Landed if anything lies under the new lowest cells: (x,
                                        // y + 2), and one row lower (x - 1, y + 3) and (x - 2, y +
                                        // 3).
                                        if (matrice[x, y + 2].type != 0 || matrice[x-1,y+3].type != 0 || matrice[x-2,y+3].type != 0)
                                            down = true;
                                        y++;
                                    }
                                    else if (ms % level / 10 == 0)
                                        down = true;
                            
                                    // Destra
                                    if (tastiera.IsKeyDown(Keys.Right) && tastiera2.IsKeyUp(Keys.Right))
                                    {
                                        // Moving right fills (x + 1, y) and (x, y + 1) and empties
                                        // the two left ends, (x - 1, y) and (x - 2, y + 1). x < 9
                                        // keeps x + 1 on the grid.
                                        if ( x < 9 && matrice[x + 1, y].type == 0 && matrice[x, y + 1].type == 0)
                                        {
                                            temp = matrice[x, y];
                                            matrice[x + 1, y].type = temp.type;
                                            matrice[x + 1, y].texture = Content.Load<Texture2D>("" + matrice[x +1, y].type);
                                            matrice[x, y + 1].type = temp.type;
                                            matrice[x, y + 1].texture = Content.Load<Texture2D>("" + matrice[x, y + 1].type);
                                            matrice[x - 1, y ].type = 0;
                                            matrice[x - 1, y ].texture = Content.Load<Texture2D>("" + matrice[x - 1, y].type);
                                            matrice[x - 2, y+1].type = 0;
                                            matrice[x - 2, y+1].texture = Content.Load<Texture2D>("" + matrice[x - 2, y+1].type);
                                            x++;
                                        }
                                    }

                                    // Sinistra
                                    if (tastiera.IsKeyDown(Keys.Left) && tastiera2.IsKeyUp(Keys.Left))
                                    {
                                        // Moving left fills (x - 2, y) and (x - 3, y + 1) and
                                        // empties the right ends, (x, y) and (x - 1, y + 1). x > 2
                                        // keeps x - 3 on the grid.
                                        if ( x > 2 && matrice[x - 2, y].type == 0 && matrice[x - 3, y + 1].type == 0)
                                        {
                                            temp = matrice[x, y];
                                            matrice[x - 2, y].type = temp.type;
                                            matrice[x - 2, y].texture = Content.Load<Texture2D>("" + matrice[x - 2, y].type);
                                            matrice[x - 3, y+1].type = temp.type;
                                            matrice[x - 3, y+1].texture = Content.Load<Texture2D>("" + matrice[x - 3, y+1].type);
                                            matrice[x , y ].type = 0;
                                            matrice[x , y ].texture = Content.Load<Texture2D>("" + matrice[x , y ].type);
                                            matrice[x - 1, y + 1].type = 0;
                                            matrice[x - 1, y +1].texture = Content.Load<Texture2D>("" + matrice[x-1 , y +1].type);
                                            x--;
                                        }
                                    }

                                    // Ruotazione
                                    if (tastiera.IsKeyDown(Keys.Up) && tastiera2.IsKeyUp(Keys.Up))
                                    {
                                        // Back to upright: (x, y + 1) and (x, y + 2) are filled
                                        // and (x, y) and (x - 2, y + 1) emptied. That leaves
                                        // column x - 1 at rows y and y + 1 and column x at rows y
                                        // + 1 and y + 2, so the anchor moves to x - 1.
                                        if (y < 23 && matrice[x,y+1].type == 0 && matrice[x,y+2].type == 0)
                                        {
                                            temp = matrice[x, y];
                                            matrice[x, y+1].type = temp.type;
                                            matrice[x, y+1].texture = Content.Load<Texture2D>("" + matrice[x, y+1].type);
                                            matrice[x, y + 2].type = temp.type;
                                            matrice[x, y + 2].texture = Content.Load<Texture2D>("" + matrice[x , y + 2].type);
                                            matrice[x, y ].type = 0;
                                            matrice[x, y ].texture = Content.Load<Texture2D>("" + matrice[x, y ].type);
                                            matrice[x - 2, y + 1].type = 0;
                                            matrice[x - 2, y + 1].texture = Content.Load<Texture2D>("" + matrice[x - 2, y + 1].type);
                                            x--;
                                            o1 = false;
                                            v1 = true;
                                        }
                                    }

                                }
                            }
                        }
                        else
                        {
                            // Ruoto di 90 ^EST
                            if (next == 3)
                            {
                                // Prima parte   
                                if (v1 == true)
                                {
                                    // Shape from next 3. In v1 its cells are (x + 1, y), (x + 1, y
                                    // + 1), (x, y + 1) and (x, y + 2). Moving right, (x + 1, y)
                                    // goes to (x + 2, y), (x, y + 1) to (x + 2, y + 1) and (x, y +
                                    // 2) to (x + 1, y + 2); x < 8 keeps x + 2 on the grid.
                                    if (tastiera.IsKeyDown(Keys.Right) && tastiera2.IsKeyUp(Keys.Right))
                                    {
                                        if (x < 8 && matrice[x + 2, y].type == 0 && matrice[x + 2, y + 1].type == 0 && matrice[x + 1,y + 2].type == 0)
                                        {
                                            temp = matrice[x + 1, y];
                                            matrice[x + 2, y].type = temp.type;
                                            matrice[x + 2, y].texture = Content.Load<Texture2D>("" + matrice[x + 2, y].type);
                                            matrice[x + 1, y].type = 0;
                                            matrice[x + 1, y].texture = Content.Load<Texture2D>("" + matrice[x + 1, y].type);
                                            temp = matrice[x, y+1];
                                            matrice[x + 2, y+1].type = temp.type;
                                            matrice[x + 2, y+1].texture = Content.Load<Texture2D>("" + matrice[x + 2, y+1].type);
                                            matrice[x , y +1].type = 0;
                                            matrice[x , y +1].texture = Content.Load<Texture2D>("" + matrice[x , y +1].type);
                                            temp = matrice[x, y + 2];
                                            matrice[x + 1, y + 2].type = temp.type;
                                            matrice[x + 1, y + 2].texture = Content.Load<Texture2D>("" + matrice[x + 1, y + 2].type);
                                            matrice[x, y + 2].type = 0;
                                            matrice[x, y + 2].texture = Content.Load<Texture2D>("" + matrice[x , y + 2].type);
                                            x++;
                                        }
                                    }

                                    if (x == 9)
                                        x = 8;

                                    // Sinistra
                                    if (tastiera.IsKeyDown(Keys.Left) && tastiera2.IsKeyUp(Keys.Left))
                                    {
                                        // Moving left, (x + 1, y) goes to (x, y), (x + 1, y + 1)
                                        // to (x - 1, y + 1) and (x, y + 2) to (x - 1, y + 2).
                                        if (x > 0 && matrice[x, y].type == 0 && matrice[x - 1, y + 1].type == 0 && matrice[x - 1, y + 2].type == 0)
                                        {
                                            temp = matrice[x + 1, y];
                                            matrice[x, y].type = temp.type;
                                            matrice[x, y].texture = Content.Load<Texture2D>("" + matrice[x, y].type);
                                            matrice[x + 1, y].type = 0;
                                            matrice[x + 1, y].texture = Content.Load<Texture2D>("" + matrice[x + 1, y].type);
                                            temp = matrice[x + 1, y + 1];
                                            matrice[x - 1, y + 1].type = temp.type;
                                            matrice[x - 1, y + 1].texture = Content.Load<Texture2D>("" + matrice[x - 1, y + 1].type);
                                            matrice[x + 1, y + 1].type = 0;
                                            matrice[x + 1, y + 1].texture = Content.Load<Texture2D>("" + matrice[x + 1, y + 1].type);
                                            temp = matrice[x, y + 2];
                                            matrice[x - 1, y+2].type = temp.type;
                                            matrice[x - 1, y+2].texture = Content.Load<Texture2D>("" + matrice[x - 1, y + 2].type);
                                            matrice[x, y + 2].type = 0;
                                            matrice[x, y + 2].texture = Content.Load<Texture2D>("" + matrice[x , y + 2].type);
                                            x--;
                                        }
                                    }

                                    if (x < 0)
                                        x = 0;


                                    // Giu
                                    if (((tastiera.IsKeyDown(Keys.Down) && y < 26) || ms % level / 10 == 0) && matrice[x + 1, y + 2].type == 0 && matrice[x, y + 3].type == 0)
                                    {
                                        // Falling moves the top cell of each column down two rows:
                                        // (x + 1, y) to (x + 1, y + 2) and (x, y + 1) to (x, y +
                                        // 3). All four cells of the piece share one type, so the
                                        // type can be read from any of them.
                                        temp = matrice[x + 1, y];
                                        matrice[x + 1, y + 2].type = temp.type;
                                        matrice[x + 1, y + 2].texture = Content.Load<Texture2D>("" + matrice[x + 1, y + 2].type);
                                        matrice[x + 1, y].type = 0;
                                        matrice[x + 1, y].texture = Content.Load<Texture2D>("" + matrice[x + 1, y].type);
                                        temp = matrice[x + 1, y + 1];
                                        matrice[x, y + 3].type = temp.type;
                                        matrice[x, y + 3].texture = Content.Load<Texture2D>("" + matrice[x, y + 3].type);
                                        matrice[x, y + 1].type = 0;
                                        matrice[x, y + 1].texture = Content.Load<Texture2D>("" + matrice[x, y + 1].type);
                                        // The piece has landed if the cell under either column, (x
                                        // + 1, y + 3) or (x, y + 4), is taken. The Down key limit
                                        // y < 26 keeps y + 4 at 29 or less.
                                        if (matrice[x + 1, y + 3].type != 0 || matrice[x, y + 4].type != 0)
                                            down = true;
                                        y++;
                                    }
                                    else if (ms % level / 10 == 0)
                                        down = true;

                                    // Ruotazione
                                    if (tastiera.IsKeyDown(Keys.Up) && tastiera2.IsKeyUp(Keys.Up))
                                    {
                                        // Turns flat: (x, y) and (x - 1, y) are filled and (x + 1,
                                        // y) and (x, y + 2) emptied, leaving the top row at x - 1,
                                        // x and the bottom row at x, x + 1. x moves to x - 1, the
                                        // left end of the top row, which is the o1 anchor.
                                        if (x > 0 && matrice[x, y].type == 0 && matrice[x -1, y].type == 0 )
                                        {
                                            temp = matrice[x + 1, y];
                                            matrice[x, y].type = temp.type;
                                            matrice[x, y].texture = Content.Load<Texture2D>("" + matrice[x, y].type);
                                            matrice[x - 1, y].type = temp.type;
                                            matrice[x - 1, y].texture = Content.Load<Texture2D>("" + matrice[x - 1, y].type);
                                            matrice[x + 1, y].type = 0;
                                            matrice[x + 1, y].texture = Content.Load<Texture2D>("" + matrice[x + 1, y].type);
                                            matrice[x , y + 2].type = 0;
                                            matrice[x, y + 2].texture = Content.Load<Texture2D>("" + matrice[x , y + 2].type);
                                            x--;
                                            o1 = true;
                                            v1 = false;
                                        }
                                        // This is a separate if. Right after the turn above has
                                        // moved x from 1 to 0, (x, y) belongs to the piece and the
                                        // test fails. When x was already 0, the turn above could
                                        // not run, so this builds the flat shape to the right
                                        // instead, with x kept at 0.
                                        if (x == 0)
                                        {
                                            // Fills (0, y) and (2, y + 1) and empties (0, y + 1)
                                            // and (0, y + 2), giving a top row at 0, 1 and a
                                            // bottom row at 1, 2.
                                            if (matrice[x , y].type == 0 && matrice[x + 2, y + 1].type == 0)
                                            {
                                                temp = matrice[x + 1, y];
                                                matrice[x, y].type = temp.type;
                                                matrice[x, y].texture = Content.Load<Texture2D>("" + matrice[x, y].type);
                                                matrice[x + 2, y + 1].type = temp.type;
                                                matrice[x + 2, y + 1].texture = Content.Load<Texture2D>("" + matrice[x + 2, y + 1].type);
                                                matrice[x, y+1].type = 0;
                                                matrice[x, y+1].texture = Content.Load<Texture2D>("" + matrice[x, y+1].type);
                                                matrice[x, y + 2].type = 0;
                                                matrice[x, y + 2].texture = Content.Load<Texture2D>("" + matrice[x, y+2].type);
                                                o1 = true;
                                                v1 = false;
                                            }
                                         }
                                    }
                                }
                                else
                                {
                                    if (o1 == true)
                                    {
                                        // Giu
                                        if (((tastiera.IsKeyDown(Keys.Down) && y < 27) || ms % level / 10 == 0) && matrice[x, y + 1].type == 0 && matrice[x + 1, y + 2].type == 0 && matrice[x+2,y+2].type==0)
                                        {
                                            // Flat shape anchored at the left end of its top row:
                                            // (x, y), (x + 1, y), (x + 1, y + 1), (x + 2, y + 1).
                                            // Falling fills (x, y + 1), (x + 1, y + 2) and (x + 2,
                                            // y + 2) and empties (x, y), (x + 1, y) and (x + 2, y
                                            // + 1).
                                            temp = matrice[x, y];
                                            matrice[x, y + 1].type = temp.type;
                                            matrice[x, y + 1].texture = Content.Load<Texture2D>("" + matrice[x, y + 1].type);
                                            matrice[x + 1, y + 2].type = temp.type;
                                            matrice[x + 1, y + 2].texture = Content.Load<Texture2D>("" + matrice[x + 1, y + 2].type);
                                            matrice[x + 2, y + 2].type = temp.type;
                                            matrice[x + 2, y + 2].texture = Content.Load<Texture2D>("" + matrice[x + 2, y + 2].type);
                                            matrice[x, y].type = 0;
                                            matrice[x, y].texture = Content.Load<Texture2D>("" + matrice[x, y].type);
                                            matrice[x + 1, y].type = 0;
                                            matrice[x + 1, y].texture = Content.Load<Texture2D>("" + matrice[x + 1, y].type);
                                            matrice[x + 2, y + 1].type = 0;
                                            matrice[x + 2, y + 1].texture = Content.Load<Texture2D>("" + matrice[x + 2, y + 1].type);
                                            // Landed if anything lies under the new lowest cells,
                                            // one per column.
                                            if (matrice[x, y + 2].type != 0 || matrice[x + 1, y + 3].type != 0 || matrice[x+2,y+3].type !=0)
                                                down = true;
                                            y++;
                                        }
                                        else if (ms % level / 10 == 0)
                                            down = true;

                                        // Sinistra
                                        if (tastiera.IsKeyDown(Keys.Left) && tastiera2.IsKeyUp(Keys.Left))
                                        {
                                            // Moving left fills (x - 1, y) and (x, y + 1) and
                                            // empties the right ends, (x + 1, y) and (x + 2, y +
                                            // 1).
                                            if (x > 0 && matrice[x - 1, y].type == 0 && matrice[x, y + 1].type == 0)
                                            {
                                                temp = matrice[x, y];
                                                matrice[x - 1, y].type = temp.type;
                                                matrice[x - 1, y].texture = Content.Load<Texture2D>("" + matrice[x - 1, y].type);
                                                matrice[x , y + 1].type = temp.type;
                                                matrice[x , y + 1].texture = Content.Load<Texture2D>("" + matrice[x, y + 1].type);
                                                matrice[x + 1, y].type = 0;
                                                matrice[x + 1, y].texture = Content.Load<Texture2D>("" + matrice[x + 1, y].type);
                                                matrice[x + 2, y + 1].type = 0;
                                                matrice[x + 2, y + 1].texture = Content.Load<Texture2D>("" + matrice[x + 2, y + 1].type);
                                                x--;
                                            }
                                        }

                                        // Destra
                                        if (tastiera.IsKeyDown(Keys.Right) && tastiera2.IsKeyUp(Keys.Right))
                                        {
                                            // Moving right fills (x + 2, y) and (x + 3, y + 1) and
                                            // empties (x, y) and (x + 1, y + 1). x < 7 keeps x + 3
                                            // on the grid.
                                            if (x < 7 && matrice[x + 2, y].type == 0 && matrice[x + 3, y + 1].type == 0)
                                            {
                                                temp = matrice[x, y];
                                                matrice[x + 2, y].type = temp.type;
                                                matrice[x + 2, y].texture = Content.Load<Texture2D>("" + matrice[x + 2, y].type);
                                                matrice[x + 3, y + 1].type = temp.type;
                                                matrice[x + 3, y + 1].texture = Content.Load<Texture2D>("" + matrice[x + 3, y + 1].type);
                                                matrice[x, y].type = 0;
                                                matrice[x, y].texture = Content.Load<Texture2D>("" + matrice[x, y].type);
                                                matrice[x + 1, y + 1].type = 0;
                                                matrice[x + 1, y + 1].texture = Content.Load<Texture2D>("" + matrice[x + 1, y + 1].type);
                                                x++;
                                            }
                                        }

                                        // Ruotazione
                                        if (tastiera.IsKeyDown(Keys.Up) && tastiera2.IsKeyUp(Keys.Up))
                                        {
                                            // Back to upright with x kept: (x, y + 1) and (x, y +
                                            // 2) are filled and (x, y) and (x + 2, y + 1) emptied.
                                            // That leaves column x + 1 at rows y and y + 1 and
                                            // column x at rows y + 1 and y + 2, the v1 layout.
                                            if (y < 23 && matrice[x, y + 1].type == 0 && matrice[x, y + 2].type == 0)
                                            {
                                                temp = matrice[x, y];
                                                matrice[x, y + 1].type = temp.type;
                                                matrice[x, y + 1].texture = Content.Load<Texture2D>("" + matrice[x, y + 1].type);
                                                matrice[x, y + 2].type = temp.type;
                                                matrice[x, y + 2].texture = Content.Load<Texture2D>("" + matrice[x, y + 2].type);
                                                matrice[x, y].type = 0;
                                                matrice[x, y].texture = Content.Load<Texture2D>("" + matrice[x, y].type);
                                                matrice[x + 2, y + 1].type = 0;
                                                matrice[x + 2, y + 1].texture = Content.Load<Texture2D>("" + matrice[x + 2, y + 1].type);
                                                o1 = false;
                                                v1 = true;
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Ruoto di 90   --------
                                if (next == 4)
                                {
                                    // Piece with four orientations. Its blocks are separate ifs,
                                    // so after a turn the block of the new orientation runs on
                                    // this same call and may move the piece again; only turning is
                                    // held back there, by the ms1 test. In v1 the cells are a row
                                    // at y from x to x + 2 and (x + 1, y + 1) under its middle.
                                    if (v1 == true)
                                    {
                                        // Destra
                                        if (tastiera.IsKeyDown(Keys.Right) && tastiera2.IsKeyUp(Keys.Right))
                                        {
                                            // Moving right, (x, y) goes to (x + 3, y) and (x + 1,
                                            // y + 1) to (x + 2, y + 1). x < 7 keeps x + 3 on the
                                            // grid.
                                            if (x < 7 && matrice[x + 3, y].type == 0 && matrice[x + 2, y+1].type == 0)
                                            {
                                                temp = matrice[x, y];
                                                matrice[x + 3, y].type = temp.type;
                                                matrice[x + 3, y].texture = Content.Load<Texture2D>("" + matrice[x + 3, y].type);
                                                matrice[x, y].type = 0;
                                                matrice[x, y].texture = Content.Load<Texture2D>("" + matrice[x, y].type);
                                                temp = matrice[x + 1, y + 1];
                                                matrice[x + 2, y + 1].type = temp.type;
                                                matrice[x + 2, y + 1].texture = Content.Load<Texture2D>("" + matrice[x + 2, y + 1].type);
                                                matrice[x + 1, y + 1].type = 0;
                                                matrice[x + 1, y + 1].texture = Content.Load<Texture2D>("" + matrice[x + 1, y + 1].type);
                                                x++;
                                            }
                                        }

                                        if (x == 8)
                                            x = 7;

                                        // Sinistra
                                        if (tastiera.IsKeyDown(Keys.Left) && tastiera2.IsKeyUp(Keys.Left))
                                        {
                                            // Moving left, (x + 2, y) goes to (x - 1, y) and (x +
                                            // 1, y + 1) to (x, y + 1).
                                            if (x > 0 && matrice[x - 1, y].type == 0 && matrice[x,y+1].type == 0)
                                            {
                                                temp = matrice[x + 2, y];
                                                matrice[x - 1, y].type = temp.type;
                                                matrice[x - 1, y].texture = Content.Load<Texture2D>("" + matrice[x - 1, y].type);
                                                matrice[x + 2, y].type = 0;
                                                matrice[x + 2, y].texture = Content.Load<Texture2D>("" + matrice[x + 2, y].type);
                                                temp = matrice[x + 1, y + 1];
                                                matrice[x , y+1].type = temp.type;
                                                matrice[x , y+1].texture = Content.Load<Texture2D>("" + matrice[x , y+1].type);
                                                matrice[x + 1, y + 1].type = 0;
                                                matrice[x + 1, y + 1].texture = Content.Load<Texture2D>("" + matrice[x + 1, y + 1].type);
                                                x--;
                                            }
                                        }

                                        if (x < 0)
                                            x = 0;

                                        // Giu
                                        if (((tastiera.IsKeyDown(Keys.Down) && y < 27) || ms % level / 10 == 0) && matrice[x+1,y+2].type == 0 && matrice[x, y+1].type == 0 && matrice[x+2,y+1].type == 0)
                                        {
                                            // Falling, the row ends drop one row and the middle
                                            // drops two: (x, y) to (x, y + 1), (x + 1, y) to (x +
                                            // 1, y + 2), and (x + 2, y) to (x + 2, y + 1).
                                            temp = matrice[x, y];
                                            matrice[x, y + 1].type = temp.type;
                                            matrice[x, y + 1].texture = Content.Load<Texture2D>("" + matrice[x, y + 1].type);
                                            matrice[x, y].type = 0;
                                            matrice[x, y].texture = Content.Load<Texture2D>("" + matrice[x, y].type);
                                            temp = matrice[x + 1, y];
                                            matrice[x + 1, y + 2].type = temp.type;
                                            matrice[x + 1, y + 2].texture = Content.Load<Texture2D>("" + matrice[x + 1, y + 2].type);
                                            matrice[x + 1, y].type = 0;
                                            matrice[x + 1, y].texture = Content.Load<Texture2D>("" + matrice[x + 1, y].type);
                                            temp = matrice[x + 2, y];
                                            matrice[x + 2, y+1].type = temp.type;
                                            matrice[x+2 , y+1].texture = Content.Load<Texture2D>("" + matrice[x+2, y + 1].type);
                                            matrice[x + 2, y].type = 0;
                                            matrice[x + 2, y].texture = Content.Load<Texture2D>("" + matrice[x + 2, y].type);

                                            // Landed if anything lies under the new lower cell or
                                            // the new row. The Down key limit y < 27 keeps y + 3
                                            // at 29 or less.
                                            if (matrice[x + 1, y + 3].type != 0 || matrice[x, y + 2].type != 0 || matrice[x+2,y+2].type != 0)
                                                down = true;
                                            y++;
                                        }
                                        else if (ms % level / 10 == 0)
                                            down = true;

                                        // Ruotazione
                                        if (tastiera.IsKeyDown(Keys.Up) && tastiera2.IsKeyUp(Keys.Up) && ms - ms1 > 500 && ms % level / 10 != 0)
                                        {
                                            // After this assignment, the o1 block's test ms - ms1
                                            // > 500 becomes 0 > 500, so no second turn can follow
                                            // on this call. The same test also refuses a turn on
                                            // calls where a timed drop is due.
                                            ms1 = ms;
                                            // Turns to a column at x + 1 from y to y + 2, with a
                                            // side cell to its left at (x, y + 1). (x + 1, y + 2)
                                            // and (x, y + 1) are filled and the row ends (x, y)
                                            // and (x + 2, y) emptied. x moves to the column, whose
                                            // top cell is the o1 anchor.
                                            if (matrice[x + 1, y + 2].type == 0 && matrice[x, y + 1].type == 0)
                                            {
                                                temp = matrice[x, y];
                                                matrice[x + 1, y + 2].type = temp.type;
                                                matrice[x + 1, y + 2].texture = Content.Load<Texture2D>("" + matrice[x + 1, y + 2].type);
                                                matrice[x, y + 1].type = temp.type;
                                                matrice[x, y + 1].texture = Content.Load<Texture2D>("" + matrice[x, y + 1].type);
                                                matrice[x, y].type = 0;
                                                matrice[x, y].texture = Content.Load<Texture2D>("" + matrice[x, y].type);
                                                matrice[x + 2, y].type = 0;
                                                matrice[x + 2, y].texture = Content.Load<Texture2D>("" + matrice[x+2, y].type);
                                                x++;
                                                v1 = false;
                                                o1 = true;
                                            }
                                        }
                                    }
                                    // o1: a column at x from y to y + 2, with a side cell to its
                                    // left at (x - 1, y + 1).
                                    if (o1 == true)
                                    {
                                        // Destra
                                        if (tastiera.IsKeyDown(Keys.Right) && tastiera2.IsKeyUp(Keys.Right))
                                        {
                                            // Moving right fills column x + 1 from y to y + 2 and
                                            // empties (x, y), (x, y + 2) and the side cell (x - 1,
                                            // y + 1). (x, y + 1) stays as the new side cell.
                                            if (x < 9 && matrice[x + 1, y].type == 0 && matrice[x + 1, y + 1].type == 0 && matrice[x+1,y+2].type == 0)
                                            {
                                                temp = matrice[x,y];
                                                for (int i = 0; i < 3; i++)
                                                {
                                                    matrice[x +1, y + i].type = temp.type;
                                                    matrice[x + 1, y + i].texture = Content.Load<Texture2D>("" + matrice[x + 1, y + i].type);
                                                }
                                                matrice[x, y].type = 0;
                                                matrice[x, y].texture = Content.Load<Texture2D>("" + matrice[x, y].type);
                                                matrice[x, y + 2].type = 0;
                                                matrice[x, y + 2].texture = Content.Load<Texture2D>("" + matrice[x, y + 2].type);
                                                matrice[x - 1, y + 1].type = 0;
                                                matrice[x - 1, y + 1].texture = Content.Load<Texture2D>("" + matrice[x - 1, y + 1].type);
                                                x++;
                                            }
                                        }
                                        // Sinistra
                                        if (tastiera.IsKeyDown(Keys.Left) && tastiera2.IsKeyUp(Keys.Left))
                                        {
                                            // Moving left fills (x - 1, y), (x - 2, y + 1) and (x
                                            // - 1, y + 2) and empties column x. The old side cell,
                                            // (x - 1, y + 1), becomes part of the column. x > 1
                                            // keeps x - 2 on the grid.
                                            if (x > 1 && matrice[x - 1, y].type == 0 && matrice[x - 2, y + 1].type == 0 && matrice[x-1,y+2].type==0)
                                            {
                                                temp = matrice[x, y];
                                                matrice[x - 1, y].type = temp.type;
                                                matrice[x - 1, y].texture = Content.Load<Texture2D>("" + matrice[x - 1, y].type);
                                                matrice[x - 2, y + 1].type = temp.type;
                                                matrice[x - 2, y + 1].texture = Content.Load<Texture2D>("" + matrice[x - 2, y + 1].type);
                                                matrice[x - 1, y + 2].type = temp.type;
                                                matrice[x - 1, y + 2].texture = Content.Load<Texture2D>("" + matrice[x - 1, y + 2].type);
                                                for (int i = 0; i < 3; i++)
                                                {
                                                    matrice[x, y + i].type = 0;
                                                    matrice[x, y + i].texture = Content.Load<Texture2D>("" + matrice[x, y + i].type);
                                                }
                                                x--;
                                            }
                                        }

                                        // Giu
                                        if (((tastiera.IsKeyDown(Keys.Down) && y < 24) || ms % level / 10 == 0) && matrice[x, y + 3].type == 0 && matrice[x - 1, y + 2].type == 0)
                                        {
                                            // Moving down, (x, y) jumps to (x, y + 3) and the side
                                            // cell moves from (x - 1, y + 1) to (x - 1, y + 2).
                                            // The Down key limit y < 24 keeps y + 4 at most 27.
                                            temp = matrice[x, y];
                                            matrice[x, y + 3].type = temp.type;
                                            matrice[x, y + 3].texture = Content.Load<Texture2D>("" + matrice[x, y + 3].type);
                                            matrice[x - 1, y + 2].type = temp.type;
                                            matrice[x - 1, y + 2].texture = Content.Load<Texture2D>("" + matrice[x - 1, y + 2].type);
                                            matrice[x, y].type = 0;
                                            matrice[x, y].texture = Content.Load<Texture2D>("" + matrice[x, y].type);
                                            matrice[x - 1, y + 1].type = 0;
                                            matrice[x - 1, y + 1].texture = Content.Load<Texture2D>("" + matrice[x - 1, y + 1].type);
                                            // Landed if the cell under the column, (x, y + 4), or
                                            // under the side cell, (x - 1, y + 3), is taken.
                                            if (matrice[x, y + 4].type != 0 || matrice[x - 1, y + 3].type != 0)
                                                down = true;
                                            y++;
                                        }
                                        else if (ms % level / 10 == 0)
                                            down = true;

                                        // Ruotazione
                                        if (tastiera.IsKeyDown(Keys.Up) && tastiera2.IsKeyUp(Keys.Up) && ms - ms1 > 500 && ms % level / 10 != 0)
                                        {
                                            // Likewise stops the v2 block from turning again later
                                            // in this call.
                                            ms1 = ms;
                                            // Turns to a row at y + 1 from x - 2 to x, with a cell
                                            // above its middle at (x - 1, y). (x - 2, y + 1) and
                                            // (x - 1, y) are filled and the column ends (x, y) and
                                            // (x, y + 2) emptied. The anchor moves to the row's
                                            // left end, (x - 2, y + 1).
                                            if (x > 1 && matrice[x - 2, y + 1].type == 0 && matrice[x - 1, y].type == 0)
                                            {
                                                temp = matrice[x, y];
                                                matrice[x - 2, y + 1].type = temp.type;
                                                matrice[x - 2, y + 1].texture = Content.Load<Texture2D>("" + matrice[x - 2, y + 1].type);
                                                matrice[x - 1, y ].type = temp.type;
                                                matrice[x - 1, y ].texture = Content.Load<Texture2D>("" + matrice[x - 1, y].type);
                                                matrice[x, y].type = 0;
                                                matrice[x, y].texture = Content.Load<Texture2D>("" + matrice[x, y].type);
                                                matrice[x , y + 2].type = 0;
                                                matrice[x, y + 2].texture = Content.Load<Texture2D>("" + matrice[x , y + 2].type);
                                                x -= 2;
                                                y++;
                                                o1 = false;
                                                v2 = true;
                                            }
                                            else if (x == 1 && matrice[x + 1, y + 1].type == 0)
                                            {
                                                // At x = 1 there is no room at x - 2, so the row is
                                                // built from column 0 to 2. Only (2, y + 1) is
                                                // filled and (1, y + 2) emptied; (1, y) stays as the
                                                // top cell and the anchor becomes (0, y + 1).
                                                temp = matrice[x, y];
                                                matrice[x + 1, y + 1].type = temp.type;
                                                matrice[x + 1, y + 1].texture = Content.Load<Texture2D>("" + matrice[x + 1, y + 1].type);
                                                matrice[x, y + 2].type = 0;
                                                matrice[x, y+2].texture = Content.Load<Texture2D>("" + matrice[x, y+ 2].type);
                                                x--;
                                                y++;
                                                o1 = false;
                                                v2 = true;
                                            }
                                        }
                                    }
                                    // v2: a row at y from x to x + 2, with a cell above its middle
                                    // at (x + 1, y - 1).
                                    if (v2 == true)
                                    {
                                        // Destra
                                        if (tastiera.IsKeyDown(Keys.Right) && tastiera2.IsKeyUp(Keys.Right))
                                        {
                                            // Moving right fills (x + 3, y) and (x + 2, y - 1) and
                                            // empties (x, y) and (x + 1, y - 1).
                                            if (x < 7 && matrice[x + 3, y].type == 0 && matrice[x +2, y - 1].type == 0)
                                            {
                                                temp = matrice[x, y];
                                                matrice[x + 3, y].type = temp.type;
                                                matrice[x + 3, y].texture = Content.Load<Texture2D>("" + matrice[x + 3, y].type);
                                                matrice[x + 2, y - 1].type = temp.type;
                                                matrice[x +2, y-1].texture = Content.Load<Texture2D>("" + matrice[x + 2, y-1].type);
                                                matrice[x+1 , y-1 ].type = 0;
                                                matrice[x+1 , y-1 ].texture = Content.Load<Texture2D>("" + matrice[x + 1, y - 1].type);
                                                matrice[x , y ].type = 0;
                                                matrice[x, y ].texture = Content.Load<Texture2D>("" + matrice[x, y ].type);
                                                x++;
                                            }
                                        }

                                        if (x == 8)
                                            x = 7;


                                        // Sinistra
                                        if (tastiera.IsKeyDown(Keys.Left) && tastiera2.IsKeyUp(Keys.Left))
                                        {
                                            // Moving left fills (x - 1, y) and (x, y - 1) and
                                            // empties (x + 2, y) and (x + 1, y - 1).
                                            if (x > 0 && matrice[x-1,y].type == 0 && matrice[x,y-1].type == 0)
                                            {
                                                temp = matrice[x , y];
                                                matrice[x - 1, y ].type = temp.type;
                                                matrice[x - 1, y ].texture = Content.Load<Texture2D>("" + matrice[x - 1, y ].type);
                                                matrice[x + 2, y ].type = 0;
                                                matrice[x + 2, y ].texture = Content.Load<Texture2D>("" + matrice[x + 2, y ].type);
                                                matrice[x , y - 1].type = temp.type;
                                                matrice[x , y-1].texture = Content.Load<Texture2D>("" + matrice[x , y-1].type);
                                                matrice[x + 1, y - 1].type = 0;
                                                matrice[x + 1, y - 1].texture = Content.Load<Texture2D>("" + matrice[x + 1, y - 1].type);
                                                x--;
                                            }
                                        }

                                        if (x < 0)
                                            x = 0;

                                        // Giu
                                        if (((tastiera.IsKeyDown(Keys.Down) && y < 27) || ms % level / 10 == 0) && matrice[x,y+1].type == 0 && matrice[x+1,y+1].type == 0 && matrice[x+2,y+1].type == 0)
                                        {
                                            // Falling fills the row at y + 1 and empties (x, y),
                                            // (x + 2, y) and the top cell (x + 1, y - 1). (x + 1,
                                            // y) stays and becomes the new top cell.
                                            temp = matrice[x, y];
                                            for (int i = 0; i < 3; i++)
                                            {
                                                matrice[x + i, y + 1].type = temp.type;
                                                matrice[x + i, y + 1].texture = Content.Load<Texture2D>("" + matrice[x + i, y + 1].type);
                                            }
                                            matrice[x, y].type = 0;
                                            matrice[x, y].texture = Content.Load<Texture2D>("" + matrice[x, y].type);
                                            matrice[x + 1, y - 1].type = 0;
                                            matrice[x + 1, y - 1].texture = Content.Load<Texture2D>("" + matrice[x + 1, y - 1].type);
                                            matrice[x + 2, y].type = 0;
                                            matrice[x + 2, y].texture = Content.Load<Texture2D>("" + matrice[x + 2, y].type);
                                            // Landed if any cell under the new row, on y + 2, is
                                            // taken. The Down key limit y < 27 keeps y + 2 at 28
                                            // or less.
                                            if (matrice[x, y + 2].type != 0 || matrice[x + 1, y + 2].type != 0 || matrice[x+2,y+2].type != 0)
                                                down = true;
                                            y++;
                                        }
                                        else if (ms % level / 10 == 0)
                                            down = true;

                                        // Ruotazione
                                        if (tastiera.IsKeyDown(Keys.Up) && tastiera2.IsKeyUp(Keys.Up) && ms - ms1 > 500 && ms % level / 10 != 0)
                                        {
                                            // Stops the o2 block from turning again later in this
                                            // call.
                                            ms1 = ms;
                                            // Turns to a column at x + 1 from y - 1 to y + 1, with
                                            // a side cell to its right at (x + 2, y). Only (x + 1,
                                            // y + 1) is filled and (x, y) emptied. The anchor
                                            // moves to the column's top, (x + 1, y - 1).
                                            if (matrice[x + 1, y + 1].type == 0)
                                            {
                                                temp = matrice[x, y];
                                                matrice[x + 1, y + 1].type = temp.type;
                                                matrice[x + 1, y + 1].texture = Content.Load<Texture2D>("" + matrice[x + 1, y + 1].type);
                                                matrice[x, y].type = 0;
                                                matrice[x, y].texture = Content.Load<Texture2D>("" + matrice[x, y].type);
                                                x++;
                                                y--;
                                                v2 = false;
                                                o2 = true;
                                            }
                                        }

                                    }
                                    // o2: a column at x from y to y + 2, with a side cell to its
                                    // right at (x + 1, y + 1).
                                    if (o2 == true)
                                    {
                                        // Destra
                                        if (tastiera.IsKeyDown(Keys.Right) && tastiera2.IsKeyUp(Keys.Right))
                                        {
                                            // Moving right fills column x + 1, which includes the
                                            // old side cell, adds the new side cell (x + 2, y + 1)
                                            // and empties column x. x < 8 keeps x + 2 on the grid.
                                            if (x < 8 && matrice[x + 1, y].type == 0 && matrice[x + 2, y + 1].type == 0 && matrice[x + 1, y + 2].type == 0)
                                            {
                                                temp = matrice[x, y];
                                                for (int i = 0; i < 3; i++)
                                                {
                                                    matrice[x + 1, y + i].type = temp.type;
                                                    matrice[x + 1, y + i].texture = Content.Load<Texture2D>("" + matrice[x + 1, y + i].type);
                                                }
                                                matrice[x+2,y+1].type = temp.type;
                                                matrice[x+2,y+1].texture = Content.Load<Texture2D>("" + matrice[x+2,y+1].type);
                                                for (int i = 0; i < 3; i++)
                                                {
                                                    matrice[x, y + i].type = 0;
                                                    matrice[x, y + i].texture = Content.Load<Texture2D>("" + matrice[x, y + i].type);
                                                }
                                                x++;
                                            }
                                        }
                                        // Sinistra
                                        if (tastiera.IsKeyDown(Keys.Left) && tastiera2.IsKeyUp(Keys.Left))
                                        {
                                            // Moving left fills column x - 1 and empties (x, y),
                                            // (x, y + 2) and the side cell (x + 1, y + 1). (x, y +
                                            // 1) stays as the new side cell.
                                            if (x > 0 && matrice[x - 1, y].type == 0 && matrice[x - 1, y + 1].type == 0 && matrice[x-1,y+2].type == 0)
                                            {
                                                temp = matrice[x, y];
                                                for (int i = 0; i < 3; i++)
                                                {
                                                    matrice[x - 1, y + i].type = temp.type;
                                                    matrice[x - 1, y + i].texture = Content.Load<Texture2D>("" + matrice[x - 1, y + i].type);
                                                }
                                                matrice[x, y].type = 0;
                                                matrice[x, y].texture = Content.Load<Texture2D>("" + matrice[x, y].type);
                                                matrice[x, y + 2].type = 0;
                                                matrice[x, y + 2].texture = Content.Load<Texture2D>("" + matrice[x, y + 2].type);
                                                matrice[x + 1, y + 1].type = 0;
                                                matrice[x + 1, y + 1].texture = Content.Load<Texture2D>("" + matrice[x + 1, y + 1].type);
                                                x--;
                                            }
                                        }

                                        // Giu
                                        if (((tastiera.IsKeyDown(Keys.Down) && y < 24) || ms % level / 10 == 0) && matrice[x, y + 3].type == 0 && matrice[x+1,y+2].type == 0)
                                        {
                                            // Moving down, (x, y) jumps to (x, y + 3) and the side
                                            // cell moves to (x + 1, y + 2). The Down key limit y <
                                            // 24 keeps y + 4 at most 27.
                                            temp = matrice[x, y];
                                            matrice[x, y + 3].type = temp.type;
                                            matrice[x, y + 3].texture = Content.Load<Texture2D>("" + matrice[x, y + 3].type);
                                            matrice[x + 1, y + 2].type = temp.type;
                                            matrice[x + 1, y + 2].texture = Content.Load<Texture2D>("" + matrice[x + 1, y + 2].type);
                                            matrice[x, y].type = 0;
                                            matrice[x, y].texture = Content.Load<Texture2D>("" + matrice[x, y].type);
                                            matrice[x + 1, y + 1].type = 0;
                                            matrice[x + 1, y + 1].texture = Content.Load<Texture2D>("" + matrice[x + 1, y + 1].type);
                                            // Landed if the cell under the column, (x, y + 4), or
                                            // under the side cell, (x + 1, y + 3), is taken.
                                            if (matrice[x, y + 4].type != 0 || matrice[x + 1, y + 3].type != 0 )
                                                down = true;
                                            y++;
                                        }
                                        else if (ms % level / 10 == 0)
                                            down = true;

                                        // Ruotazione
                                        if (tastiera.IsKeyDown(Keys.Up) && tastiera2.IsKeyUp(Keys.Up) && ms - ms1 > 500 && ms % level / 10 != 0 && y < 26)
                                        {
                                            ms1 = ms;
                                            // Turns back to v1: (x - 1, y + 1) is filled and (x,
                                            // y) emptied, giving a row at y + 1 from x - 1 to x +
                                            // 1 with (x, y + 2) under its middle. The anchor moves
                                            // to (x - 1, y + 1), the left end of the row.
                                            if (x > 0 && matrice[x-1,y+1].type == 0)
                                            {
                                                temp = matrice[x, y];
                                                matrice[x - 1, y +1 ].type = temp.type;
                                                matrice[x - 1, y + 1].texture = Content.Load<Texture2D>("" + matrice[x -1, y + 1].type);
                                                matrice[x, y ].type = 0;
                                                matrice[x, y ].texture = Content.Load<Texture2D>("" + matrice[x, y ].type);
                                                x--;
                                                y++;
                                                v1 = true;
                                                o2 = false;
                                            }
                                            else if (x == 0 && matrice[x + 2, y + 1].type == 0 && matrice[x + 1, y + 2].type == 0)
                                            {
                                                // At x = 0 the row is built from column 0 to 2
                                                // instead. (2, y + 1) and (1, y + 2) are filled and
                                                // (0, y) and (0, y + 2) emptied, so the old side
                                                // cell (1, y + 1) becomes the middle and the anchor
                                                // becomes (0, y + 1).
                                                temp = matrice[x, y];
                                                matrice[x + 2, y + 1].type = temp.type;
                                                matrice[x + 2, y + 1].texture = Content.Load<Texture2D>("" + matrice[x +2 , y + 1].type);
                                                matrice[x + 1, y + 2].type = temp.type;
                                                matrice[x + 1, y + 2].texture = Content.Load<Texture2D>("" + matrice[x + 1, y + 2].type);
                                                matrice[x, y ].type = 0;
                                                matrice[x, y ].texture = Content.Load<Texture2D>("" + matrice[x, y ].type);
                                                matrice[x ,y+2 ].type = 0;
                                                matrice[x , y+2 ].texture = Content.Load<Texture2D>("" + matrice[x , y].type);
                                                y++;
                                                v1 = true;
                                                o2 = false;
                                            }
                                        }                                    
                                    }
                                }
                                else
                                {
                                    // Piece from next 5: a row at y + 1 from x to x + 2, with (x +
                                    // 2, y) above its right end. This branch handles only the
                                    // Right, Left and Down keys.
                                    if (next == 5)
                                    {
                                        // Destra
                                        if (tastiera.IsKeyDown(Keys.Right) && tastiera2.IsKeyUp(Keys.Right))
                                        {
                                            // Moving right, (x + 2, y) goes to (x + 3, y) and the
                                            // left end (x, y + 1) to (x + 3, y + 1). x < 7 keeps x
                                            // + 3 on the grid.
                                            if (x < 7 && matrice[x + 3, y].type == 0 && matrice[x + 3, y + 1].type == 0)
                                            {
                                                temp = matrice[x + 2, y];
                                                matrice[x + 3, y].type = temp.type;
                                                matrice[x + 3, y].texture = Content.Load<Texture2D>("" + matrice[x + 3, y].type);
                                                matrice[x + 2, y].type = 0;
                                                matrice[x + 2, y].texture = Content.Load<Texture2D>("" + matrice[x + 2, y].type);
                                                temp = matrice[x, y +1];
                                                matrice[x + 3, y+1].type = temp.type;
                                                matrice[x + 3, y+1].texture = Content.Load<Texture2D>("" + matrice[x + 3, y+1].type);
                                                matrice[x, y +1].type = 0;
                                                matrice[x, y +1].texture = Content.Load<Texture2D>("" + matrice[x , y +1].type);
                                                x++;
                                            }
                                        }

                                        if (x == 8)
                                            x = 7;

                                        // Sinistra
                                        if (tastiera.IsKeyDown(Keys.Left) && tastiera2.IsKeyUp(Keys.Left))
                                        {
                                            // Moving left, (x + 2, y) goes to (x + 1, y) and the
                                            // right end (x + 2, y + 1) to (x - 1, y + 1).
                                            if (x > 0 && matrice[x - 1, y+1].type == 0 && matrice[x + 1,y ].type == 0)
                                            {
                                                temp = matrice[x +2, y ];
                                                matrice[x +1, y ].type = temp.type;
                                                matrice[x +1, y].texture = Content.Load<Texture2D>("" + matrice[x +1, y].type);
                                                matrice[x +2, y ].type = 0;
                                                matrice[x +2, y ].texture = Content.Load<Texture2D>("" + matrice[x +2 , y ].type);
                                                temp = matrice[x + 2, y+1];
                                                matrice[x -1, y+1].type = temp.type;
                                                matrice[x -1, y+1].texture = Content.Load<Texture2D>("" + matrice[x -1, y+1].type);
                                                matrice[x + 2, y +1].type = 0;
                                                matrice[x +2 , y+1].texture = Content.Load<Texture2D>("" + matrice[x +2 , y+1].type);
                                                x--;
                                            }
                                        }

                                        if (x < 0)
                                            x = 0;

                                        // Giu
                                        if (((tastiera.IsKeyDown(Keys.Down) && y < 27) || ms % level / 10 == 0) && matrice[x, y + 2].type == 0 && matrice[x+1,y+2].type == 0 && matrice[x+2,y+2].type==0)
                                        {
                                            // Falling, the two left cells of the row drop one row
                                            // and the top cell (x + 2, y) drops two, to (x + 2, y
                                            // + 2). The old (x + 2, y + 1) stays and becomes the
                                            // new top cell.
                                            temp = matrice[x, y+1];
                                            matrice[x, y + 2].type = temp.type;
                                            matrice[x, y + 2].texture = Content.Load<Texture2D>("" + matrice[x, y + 2].type);
                                            matrice[x, y+1].type = 0;
                                            matrice[x, y+1].texture = Content.Load<Texture2D>("" + matrice[x, y+1].type);
                                            temp = matrice[x +1, y + 1];
                                            matrice[x+ 1, y + 2].type = temp.type;
                                            matrice[x + 1, y + 2].texture = Content.Load<Texture2D>("" + matrice[x + 1, y + 2].type);
                                            matrice[x +1, y + 1].type = 0;
                                            matrice[x +1, y + 1].texture = Content.Load<Texture2D>("" + matrice[x+1, y + 1].type);
                                            temp = matrice[x + 2, y];
                                            matrice[x +2 , y + 2].type = temp.type;
                                            matrice[x +2 , y + 2].texture = Content.Load<Texture2D>("" + matrice[x +2 , y + 2].type);
                                            matrice[x + 2, y].type = 0;
                                            matrice[x + 2, y].texture = Content.Load<Texture2D>("" + matrice[x+2, y].type);

                                            // Landed if any cell under the row, on y + 3, is
                                            // taken. The Down key limit y < 27 keeps y + 3 at 29
                                            // or less.
                                            if (matrice[x +1, y + 3].type != 0 || matrice[x, y + 3].type != 0 || matrice[x+2,y+3].type != 0)
                                                down = true;
                                            y++;
                                        }
                                        else if (ms % level / 10 == 0)
                                            down = true;
                                    }
                                    else
                                    {
                                        // Piece from next 6: a row at y + 1 from x to x + 2, with
                                        // (x, y) above its left end. This branch handles only the
                                        // Right, Left and Down keys.
                                        if (next == 6)
                                        {
                                            // Destra
                                            if (tastiera.IsKeyDown(Keys.Right) && tastiera2.IsKeyUp(Keys.Right))
                                            {
                                                // Moving right, (x, y) goes to (x + 1, y) and the
                                                // left end (x, y + 1) to (x + 3, y + 1). x < 7 keeps
                                                // x + 3 on the grid.
                                                if (x < 7 && matrice[x + 1, y].type == 0 && matrice[x + 3, y + 1].type == 0)
                                                {
                                                    temp = matrice[x, y];
                                                    matrice[x + 1, y].type = temp.type;
                                                    matrice[x + 1, y].texture = Content.Load<Texture2D>("" + matrice[x + 1, y].type);
                                                    matrice[x, y].type = 0;
                                                    matrice[x, y].texture = Content.Load<Texture2D>("" + matrice[x, y].type);
                                                    temp = matrice[x, y + 1];
                                                    matrice[x + 3, y + 1].type = temp.type;
                                                    matrice[x + 3, y + 1].texture = Content.Load<Texture2D>("" + matrice[x + 3, y + 1].type);
                                                    matrice[x, y + 1].type = 0;
                                                    matrice[x, y + 1].texture = Content.Load<Texture2D>("" + matrice[x, y + 1].type);
                                                    x++;
                                                }
                                            }

                                            if (x == 8)
                                                x = 7;

                                            // Sinistra
                                            if (tastiera.IsKeyDown(Keys.Left) && tastiera2.IsKeyUp(Keys.Left))
                                            {
                                                // Moving left, (x, y) goes to (x - 1, y) and the
                                                // right end (x + 2, y + 1) to (x - 1, y + 1).
                                                if (x > 0 && matrice[x - 1, y+1].type == 0 && matrice[x - 1, y].type == 0)
                                                {
                                                    temp = matrice[x, y];
                                                    matrice[x - 1, y ].type = temp.type;
                                                    matrice[x - 1, y ].texture = Content.Load<Texture2D>("" + matrice[x - 1, y ].type);
                                                    matrice[x, y ].type = 0;
                                                    matrice[x, y ].texture = Content.Load<Texture2D>("" + matrice[x, y ].type);
                                                    temp = matrice[x + 2, y + 1];
                                                    matrice[x -1, y +1].type = temp.type;
                                                    matrice[x -1, y +1].texture = Content.Load<Texture2D>("" + matrice[x - 1, y +1].type);
                                                    matrice[x + 2, y + 1].type = 0;
                                                    matrice[x + 2, y + 1].texture = Content.Load<Texture2D>("" + matrice[x + 2, y + 1].type);
                                                    x--;
                                                }
                                            }

                                            if (x < 0)
                                                x = 0;

                                            // Giu
                                            if (((tastiera.IsKeyDown(Keys.Down) && y < 27) || ms % level / 10 == 0) && matrice[x, y + 2].type == 0 && matrice[x + 1, y + 2].type == 0 && matrice[x + 2, y + 2].type == 0)
                                            {
                                                // Falling, (x, y) drops two rows to (x, y + 2) and
                                                // the other two row cells drop one. (x, y + 1) stays
                                                // and becomes the new top cell.
                                                temp = matrice[x, y];
                                                matrice[x, y + 2].type = temp.type;
                                                matrice[x, y + 2].texture = Content.Load<Texture2D>("" + matrice[x, y + 2].type);
                                                matrice[x, y].type = 0;
                                                matrice[x, y].texture = Content.Load<Texture2D>("" + matrice[x, y].type);
                                                temp = matrice[x+1, y + 1];
                                                matrice[x+1, y + 2].type = temp.type;
                                                matrice[x+1, y + 2].texture = Content.Load<Texture2D>("" + matrice[x +1, y + 2].type);
                                                matrice[x+1, y + 1].type = 0;
                                                matrice[x+1, y + 1].texture = Content.Load<Texture2D>("" + matrice[x +1, y + 1].type);
                                                temp = matrice[x+2, y + 1];
                                                matrice[x+2, y + 2].type = temp.type;
                                                matrice[x+2, y + 2].texture = Content.Load<Texture2D>("" + matrice[x +2 , y + 2].type);
                                                matrice[x+2, y + 1].type = 0;
                                                matrice[x+2, y + 1].texture = Content.Load<Texture2D>("" + matrice[x +2 , y + 1].type);
                                                // Landed if any cell under the row, on y + 3, is
                                                // taken.
                                                if (matrice[x + 1, y + 3].type != 0 || matrice[x, y + 3].type != 0 || matrice[x + 2, y + 3].type != 0)
                                                    down = true;
                                                y++;
                                            }
                                            else if (ms % level / 10 == 0)
                                                down = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                    // During play, any call whose time is an exact multiple of 3500 ms refills
                    // rows 27 to 29 with random kinds 1 to 7. The landing step scans only rows 0
                    // to 26, so these rows are never cleared, and once refilled they stay full.
                    if (ms % 3500 == 0)
                        for (int c = 0; c < 10; c++)
                            for (int d = 27; d < 30; d++)
                            {
                                matrice[c, d].type = random.Next(1, 8);
                                matrice[c, d].texture = Content.Load<Texture2D>("" + matrice[c, d].type);
                            }

                }
            
            // Saved after all key tests so that the next call can tell a new press from a held
            // key.
            tastiera2 = tastiera;
            base.Update(gameTime);
        }


        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.CornflowerBlue);
            spriteBatch.Begin();
            // SpriteBatch.Begin with no arguments draws in call order, so the background comes
            // first, then the grid, then the overlays and text, each covering what came before.
            sfondo.disegna(spriteBatch);
            // disegni counts every Draw call, not only those while tt is showing, and goes back to 0
            // only when tt hides. The image therefore disappears at the next multiple of 120,
            // between 1 and 120 draws after it appeared.
            disegni++;
            // Asks each of the 300 cells to draw itself, empty cells included.
            for (int a = 0; a < 10; a++)
                for (int b = 0; b < 30; b++)
                {
                    matrice[a, b].disegna(spriteBatch);
                }
            
            // tt is hidden here in Draw, not in Update.
            if (tt.vivo == true)
            {
                tt.disegna(spriteBatch);
                if (disegni % 120 == 0)
                {
                    tt.vivo = false;
                    disegni = 0;
                }
            }

            // go is drawn after the grid, so it appears on top of it.
            if(gameover == true)
                go.disegna(spriteBatch);

            
            // The labels show punt, n_l, line_u and line_t beside the grid, followed by fixed key
            // help lines near the top of the window.
            spriteBatch.DrawString(font1, "Punteggio: " + punt,new Vector2(15,280),Color.Cyan);
            spriteBatch.DrawString(font2, "Livello: " + n_l, new Vector2(15,250), Color.Cyan);
            spriteBatch.DrawString(font2, "Linee rimaste: " + line_u, new Vector2(650, 250), Color.GreenYellow);
            spriteBatch.DrawString(font1, "Linee elimanate: " + line_t, new Vector2(650, 280), Color.GreenYellow);
            spriteBatch.DrawString(font, "Premi R per riniziare", new Vector2(650, 5), Color.Yellow);
            spriteBatch.DrawString(font, "Premi INVIO per uscire", new Vector2(650, 35), Color.Yellow);
            spriteBatch.DrawString(font, "Premi ^(UP) per ruotare", new Vector2(650, 65), Color.Yellow);
            spriteBatch.DrawString(font, "Premi ->(RIGHT) per spostarsi a destra", new Vector2(10, 5), Color.Yellow);
            spriteBatch.DrawString(font, "Premi <-(LEFT) per spostarsi a sinistra", new Vector2(10, 35), Color.Yellow);
            spriteBatch.DrawString(font, "Premi DOWN per spostarsi in basso piu' velocemente", new Vector2(10, 65), Color.Yellow);
            // End sends the batch to the device, so every draw for this frame must come before it.
            spriteBatch.End();
            base.Draw(gameTime);
        }
    }
}
