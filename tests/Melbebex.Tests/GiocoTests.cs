/*
 * Exercises the game from the player's side through Partita, which runs a real Game1 window. Each
 * test builds a game, sometimes with a chosen first shape, and feeds it Updates at chosen times
 * with keys held. It then reads the field matrix, the counters and a rendered frame. Cells are
 * compared as "column,row" strings from Celle and moved with Sposta, and screen colours are
 * checked with Pixel and Simile against the tinted texture colours from Tinta. Forme ties each
 * shape pick to the cell type it writes and its spawn cells, and RegoleTests uses it too.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;
using static Melbebex.Tests.Partita;

namespace Melbebex.Tests
{
    /// <summary>One test for each job of the game, as a player meets it.</summary>
    public class GiocoTests
    {
        /// <summary>Each shape: next, the type of its cells and its cells at spawn.</summary>
        public static readonly object[][] Forme =
        {
            new object[] { 0, 1, "4,0 4,1 4,2 4,3" },
            new object[] { 1, 2, "4,0 4,1 5,0 5,1" },
            new object[] { 2, 3, "4,0 4,1 5,1 5,2" },
            new object[] { 3, 5, "4,1 4,2 5,0 5,1" },
            new object[] { 4, 4, "4,0 5,0 5,1 6,0" },
            new object[] { 5, 6, "4,1 5,1 6,0 6,1" },
            new object[] { 6, 7, "4,0 4,1 5,1 6,1" },
        };

        /// <summary>
        /// With no shape given, Dado's Forma keeps its default 0, so the first piece is the
        /// vertical line at column 4.
        /// </summary>
        [Fact]
        public void Avvio_mostra_sfondo_campo_testi_primo_pezzo_e_pavimento()
        {
            using (var p = new Partita())
            {
                // The back buffer is as wide as the 1024-pixel row stride that Pixel assumes, so
                // screen indices line up with the window.
                Assert.Equal(new Point(1024, 728), p.Gioco.Window.ClientBounds.Size);
                Assert.Equal("4,0 4,1 4,2 4,3", p.Celle(1));
                Assert.Equal(MediaState.Playing, MediaPlayer.State);
                Assert.True(MediaPlayer.IsRepeating);

                // Game.Run's first Update comes at 0 ms: the floor fills and gravity takes the line down a row.
                p.Aggiorna(0);
                Assert.Equal("4,1 4,2 4,3 4,4", p.Celle(1));
                Color[] schermo = p.Schermo();
                // Rows 0 to 26 hold 270 cells; with the four of the falling line taken away, 266
                // remain empty (type 0).
                Assert.Equal(266, p.Celle(0).Split(' ').Length);
                // Each of the 10×30 cells is drawn as a 20-pixel square whose top-left corner sits
                // at (380 + 20c, 130 + 20d); cell (2,5), for example, is sampled at (420, 230).
                for (int c = 0; c < 10; c++)
                    for (int d = 0; d < 30; d++)
                    {
                        // Rows 27 to 29 are the floor and must already be filled after the first
                        // Update.
                        Assert.True(d < 27 || p.Matrice[c, d].type != 0);
                        // Each cell's texture is named after its type, so the pixel must match
                        // that texture's tinted colour, empty cells included.
                        Assert.True(Simile(p.Tinta("" + p.Matrice[c, d].type), Pixel(schermo, 380 + 20 * c, 130 + 20 * d)), c + "," + d);
                    }
                // The s1 texture is the backdrop, and a point away from the field shows it.
                Assert.True(Simile(p.Tinta("s1"), Pixel(schermo, 100, 600)));
                // Each text's origin and colour. Any scans a 150×20 box from that origin, with
                // index i giving x + i % 150 and y + i / 150, for at least one exact pixel of the
                // text colour.
                var testi = new[] { (15, 280, Color.Cyan), (15, 250, Color.Cyan), (650, 250, Color.GreenYellow), (650, 280, Color.GreenYellow),
                    (650, 5, Color.Yellow), (650, 35, Color.Yellow), (650, 65, Color.Yellow), (10, 5, Color.Yellow), (10, 35, Color.Yellow), (10, 65, Color.Yellow) };
                foreach (var (x, y, colore) in testi)
                    Assert.True(Enumerable.Range(0, 20 * 150).Any(i => Pixel(schermo, x + i % 150, y + i / 150) == colore), x + "," + y);
            }
        }

        [Theory]
        [MemberData(nameof(Forme))]
        public void Ogni_pezzo_nasce_cade_e_si_posa(int forma, int tipo, string celle)
        {
            // Partita(forma) restarts with R, so the falling piece is this shape at its spawn
            // cells.
            using (var p = new Partita(forma))
            {
                Assert.Equal(celle, p.Celle(tipo));
                // At Gravita the piece drops one row with no key held.
                p.Aggiorna(Gravita);
                Assert.Equal(Sposta(celle, 0, 1), p.Celle(tipo));
                // Quieto has no gravity step, so holding Down accounts for the second row.
                p.Aggiorna(Quieto, Keys.Down);
                Assert.Equal(Sposta(celle, 0, 2), p.Celle(tipo));
                p.Atterra();
                string posato = Sposta(celle, 0, 26 - Punti(celle).Max(q => q.r));
                Assert.Equal(posato, p.Celle(tipo));

                // The next Update spawns the next piece at the top; the landed one stays.
                object[] seguente = Forme[(forma + 1) % 7];
                // Prossima must be set before the spawning Update, because Dado returns it on the
                // next shape pick.
                p.Prossima = (int)seguente[0];
                p.Aggiorna(Quieto);
                Assert.Equal(posato, p.Celle(tipo));
                Assert.Equal((string)seguente[2], p.Celle((int)seguente[1]));
            }
        }

        [Theory]
        [InlineData(0, 1, 0)]
        [InlineData(0, 1, 1)]
        [InlineData(1, 2, 0)]
        [InlineData(2, 3, 0)]
        [InlineData(2, 3, 1)]
        [InlineData(3, 5, 0)]
        [InlineData(3, 5, 1)]
        [InlineData(4, 4, 0)]
        [InlineData(4, 4, 1)]
        [InlineData(4, 4, 2)]
        [InlineData(4, 4, 3)]
        [InlineData(5, 6, 0)]
        [InlineData(6, 7, 0)]
        public void Sinistra_e_destra_spostano_di_una_colonna_fino_al_muro(int forma, int tipo, int giri)
        {
            // After Partita, five rows down clear the top, and then giri turns bring each
            // orientation to the walls.
            using (var p = new Partita(forma))
            {
                p.Mosse("DDDDD" + new string('U', giri));
                string prima = p.Celle(tipo);
                p.Premi(Keys.Left);
                Assert.Equal(Sposta(prima, -1, 0), p.Celle(tipo));
                // Nine presses are more than the field allows, so the piece must stop with its
                // leftmost cell in column 0: cells whose minimum column is 3 shift by −3.
                p.Mosse("LLLLLLLLL");
                Assert.Equal(Sposta(prima, -Punti(prima).Min(q => q.c), 0), p.Celle(tipo));
                // Ten Rights from the left wall stop with the rightmost cell in column 9, a shift
                // of 9 minus the maximum column.
                p.Mosse("RRRRRRRRRR");
                Assert.Equal(Sposta(prima, 9 - Punti(prima).Max(q => q.c), 0), p.Celle(tipo));
            }
        }

        [Theory]
        [InlineData(0, 1, 2)]
        [InlineData(1, 2, 0)]
        [InlineData(2, 3, 2)]
        [InlineData(3, 5, 2)]
        [InlineData(4, 4, 4)]
        [InlineData(5, 6, 0)]
        [InlineData(6, 7, 0)]
        public void Su_gira_il_pezzo_per_i_suoi_versi_e_lo_riporta_al_primo(int forma, int tipo, int giri)
        {
            using (var p = new Partita(forma))
            {
                p.Mosse("DDDDD");
                // Forma removes position, so the views compare orientation only.
                var viste = new System.Collections.Generic.List<string> { Forma(p.Celle(tipo)) };
                // Shapes with no turn still get one press. For the T, giri 4 gives five views, the
                // last equal to the first and four distinct; giri 0 gives two equal views, one
                // distinct.
                for (int i = 0; i < Math.Max(giri, 1); i++)
                {
                    p.Premi(Keys.Up);
                    // A turn must keep exactly four cells of the piece's type in rows 0 to 26.
                    Assert.Equal(4, Punti(p.Celle(tipo)).Count());
                    viste.Add(Forma(p.Celle(tipo)));
                }
                // The block, L and J have no turn: Up leaves them as they are.
                Assert.Equal(viste[0], viste[viste.Count - 1]);
                Assert.Equal(Math.Max(giri, 1), viste.Distinct().Count());
            }
        }

        [Fact]
        public void Quattro_righe_piene_spariscono_e_danno_punti_e_tt()
        {
            using (var p = new Partita(0))
            {
                // The vertical line drops into column 4, the gap left in four otherwise full rows
                // 23 to 26.
                for (int d = 23; d < 27; d++)
                    for (int c = 0; c < 10; c++)
                        if (c != 4)
                            p.Metti(2, c, d);
                // A type 6 cell above the full rows must fall by the four cleared rows, from 0,22
                // to 0,26.
                p.Metti(6, 0, 22);
                p.Atterra();
                // The Update after landing clears the rows and spawns the T chosen here.
                p.Prossima = 4;
                p.Aggiorna(Quieto);

                Assert.Equal("", p.Celle(1));
                Assert.Equal("", p.Celle(2));
                Assert.Equal("0,26", p.Celle(6));
                Assert.Equal("4,0 5,0 5,1 6,0", p.Celle(4));
                // Four rows at once give 1000 points. line_t counts the cleared rows, and line_u
                // drops from 10 to 6 toward the next level.
                Assert.Equal(1000, p.Gioco.punt);
                Assert.Equal(4, p.Gioco.line_t);
                Assert.Equal(6, p.Gioco.line_u);
                Assert.Equal(1, p.Gioco.n_l);
                // The tt texture at (15, 305) marks the four-row clear.
                Assert.True(Simile(p.Tinta("tt"), Pixel(p.Schermo(), 15, 305)));
                // It shows for a while, at most 120 frames.
                int frame = 1;
                // Each Schermo call runs one Draw. frame ends at the count of the first Draw that
                // no longer shows the mark, or at 121, so 2 to 120 means the mark shows at first
                // and is gone within 120 Draws.
                while (frame < 121 && Simile(p.Tinta("tt"), Pixel(p.Schermo(), 15, 305)))
                    frame++;
                Assert.InRange(frame, 2, 120);
            }
        }

        [Fact]
        public void Ogni_3500_ms_il_pavimento_prende_tipi_casuali()
        {
            using (var p = new Partita(1))
            {
                // Empties the three floor rows so the refill can be seen.
                for (int c = 0; c < 10; c++)
                    p.Metti(0, c, 27, c, 28, c, 29);
                // 3499 ms is one short of the refill and leaves the floor empty. At 3500 all 30
                // cells take types 1 to 7, and more than one type among them shows the pick is
                // random.
                p.Aggiorna(3499);
                Assert.All(Pavimento(p), t => Assert.Equal(0, t));
                p.Aggiorna(3500);
                Assert.All(Pavimento(p), t => Assert.InRange(t, 1, 7));
                Assert.True(Pavimento(p).Distinct().Count() > 1);
            }
        }

        static int[] Pavimento(Partita p)
        {
            // i runs over the 30 floor cells row by row: i = 13 is column 3, row 28.
            return Enumerable.Range(0, 30).Select(i => p.Matrice[i % 10, 27 + i / 10].type).ToArray();
        }

        static string Tipi(Partita p)
        {
            // Every type is a single digit, so the string has one character per cell of the 10×30
            // matrix in array order, and equal strings mean an unchanged field.
            return string.Concat(p.Matrice.Cast<Oggetto>().Select(o => o.type));
        }

        /// <summary>A line that cannot fall lands at the top, and the next has no room.</summary>
        static void FinePartita(Partita p)
        {
            // (4,4) is just below the bottom cell 4,3 of the spawned line. The gravity step cannot
            // move the line, so it lands in rows 0 to 3.
            p.Metti(2, 4, 4);
            p.Aggiorna(Gravita);
            p.Aggiorna(Quieto);
        }

        [Fact]
        public void Senza_posto_per_il_nuovo_pezzo_la_partita_finisce_e_il_campo_si_mescola()
        {
            using (var p = new Partita(0))
            {
                FinePartita(p);
                Assert.True(p.Finita);
                // The gameover texture is drawn over the field at (380, 355).
                Assert.True(Simile(p.Tinta("gameover"), Pixel(p.Schermo(), 380, 355)));
                string prima = Tipi(p);
                // At 2150 ms the field is untouched; by 2200 it has been shuffled and holds no
                // empty cell.
                p.Aggiorna(2150);
                Assert.Equal(prima, Tipi(p));
                p.Aggiorna(2200);
                Assert.NotEqual(prima, Tipi(p));
                Assert.DoesNotContain('0', Tipi(p));
            }
        }

        [Fact]
        public void R_ricomincia_anche_dopo_la_fine()
        {
            using (var p = new Partita(0))
            {
                FinePartita(p);
                p.Aggiorna(2200);
                // The counters get values unlike those of a fresh game, so the reset below can be
                // seen.
                p.Gioco.punt = 1200;
                p.Gioco.n_l = 2;
                p.Gioco.level = 500;
                p.Gioco.line_t = 12;
                p.Gioco.line_u = 8;
                // The floor read before R must survive the restart unchanged.
                int[] pavimento = Pavimento(p);
                p.Prossima = 4;
                p.Premi(Keys.R);

                Assert.False(p.Finita);
                Assert.Equal("4,0 5,0 5,1 6,0", p.Celle(4));
                Assert.Equal(266, p.Celle(0).Split(' ').Length);
                Assert.Equal(pavimento, Pavimento(p));
                // R resets score, level count, period, cleared rows and the rows-to-level
                // countdown to 0, 1, 1000, 0 and 10.
                Assert.Equal(new[] { 0, 1, 1000, 0, 10 }, new[] { p.Gioco.punt, p.Gioco.n_l, p.Gioco.level, p.Gioco.line_t, p.Gioco.line_u });
                Assert.False(Simile(p.Tinta("gameover"), Pixel(p.Schermo(), 380, 355)));
            }
        }

        /// <summary>
        /// Path of the native SDL library under the test output's runtimes folder, loaded by the
        /// imports below.
        /// </summary>
        const string Sdl = "runtimes/linux-x64/native/libSDL2-2.0.so.0";
        [DllImport(Sdl)] static extern int SDL_Init(uint sottosistemi);
        [DllImport(Sdl)] static extern int SDL_JoystickAttachVirtual(int tipo, int assi, int tasti, int croci);
        [DllImport(Sdl)] static extern IntPtr SDL_JoystickOpen(int indice);
        [DllImport(Sdl)] static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int tasto, byte premuto);

        [Fact]
        public void Invio_o_Back_del_primo_gamepad_chiudono_la_finestra()
        {
            // Enter: the Update that sees it asks the game loop to close the window.
            using (var p = new Partita())
            {
                // An Update with no key leaves the exit flag clear, so the flag seen after Enter
                // comes from that key.
                p.Aggiorna(Quieto);
                Assert.False(p.Chiusa);
                p.Aggiorna(Quieto, Keys.Enter);
                Assert.True(p.Chiusa);
            }

            // Back held on a virtual SDL game controller: Program.Main itself runs the game, which
            // closes its window and returns. MonoGame runs one game loop a process, so this is the only one.
            SDL_Init(0x200 | 0x2000);
            // Attaches a virtual joystick with six axes, fifteen buttons and no hats, then opens
            // it. Setting the button returns 0 when SDL accepts it.
            IntPtr pad = SDL_JoystickOpen(SDL_JoystickAttachVirtual(1, 6, 15, 0));
            Assert.Equal(0, SDL_JoystickSetVirtualButton(pad, 4, 1));
            // Program.Main is static and not public, so it is found by reflection and invoked with
            // an empty argument array.
            MethodInfo main = typeof(Game1).Assembly.GetType("Melbebex.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
            // Should it not close within 10 s, the test closes it and fails.
            bool scaduto = false;
            // A one-shot timer fires after 10 s, marks the timeout and calls Exit on the running
            // game read from Game's private static _instance. Main blocks until the loop ends, and
            // the timer is disposed once it returns.
            using (new Timer(_ => { scaduto = true; ((Game)typeof(Game).GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Exit(); }, null, 10000, Timeout.Infinite))
                main.Invoke(null, new object[] { new string[0] });
            // Main must have returned on its own, through the held button, before the timer fired.
            Assert.False(scaduto);
        }

        static Color[] Disegna(Partita p, Oggetto o)
        {
            // A separate SpriteBatch draws only this object over a black clear, into the target
            // that Schermo reads back.
            using (var sprite = new SpriteBatch(p.Gioco.GraphicsDevice))
                return p.Schermo(() =>
                {
                    p.Gioco.GraphicsDevice.Clear(Color.Black);
                    sprite.Begin();
                    o.disegna(sprite);
                    sprite.End();
                });
        }

        [Fact]
        public void Oggetto_si_disegna_e_torna_dentro_lo_schermo()
        {
            using (var p = new Partita())
            {
                var o = new Oggetto { texture = p.Gioco.Content.Load<Texture2D>("2"), posizione = new Vector2(100, 100) };
                Color giallo = p.Tinta("2");
                Func<Color[], int, int, bool> giallo_a = (s, x, y) => Simile(giallo, Pixel(s, x, y));
                Color[] schermo = Disegna(p, o);
                // Drawn from its top-left corner at (100,100): (105,105) and (119,119) are
                // covered, and (95,95) is not.
                Assert.True(giallo_a(schermo, 105, 105) && giallo_a(schermo, 119, 119) && !giallo_a(schermo, 95, 95));
                o.origine = new Vector2(10, 10);
                schermo = Disegna(p, o);
                // An origin of (10,10) moves the picture 10 pixels up and left: (91,91) and
                // (109,109) are covered, and (111,111) is not.
                Assert.True(giallo_a(schermo, 91, 91) && giallo_a(schermo, 109, 109) && !giallo_a(schermo, 111, 111));
                o.origine = Vector2.Zero;
                o.inc = MathHelper.Pi;
                schermo = Disegna(p, o);
                // A half turn about the origin swings the picture up and to the left of (100,100).
                Assert.True(giallo_a(schermo, 95, 95) && !giallo_a(schermo, 105, 105));
                o.inc = 0;
                o.colore = Color.Red;
                // The tint multiplies the texture colour, so a red tint leaves only the red
                // channel.
                Assert.True(Simile(new Color(230, 0, 0), Pixel(Disegna(p, o), 105, 105)));
            }

            var q = new Oggetto();
            // Each case is a position one step outside the 200×100 area and where inSchermo moves
            // it: x = −1 goes to 200, x = 201 to 0, y = −1 to 100 and y = 101 to 0.
            var casi = new[] { (-1, 50, 200, 50), (201, 50, 0, 50), (50, -1, 50, 100), (50, 101, 50, 0) };
            foreach (var (x, y, x1, y1) in casi)
            {
                q.posizione = new Vector2(x, y);
                // The second argument bounds x and the first bounds y; a wrap returns true.
                Assert.True(q.inSchermo(100, 200));
                Assert.Equal(new Vector2(x1, y1), q.posizione);
            }
            // A point exactly on both limits counts as inside: no move, and the result is false.
            q.posizione = new Vector2(200, 100);
            Assert.False(q.inSchermo(100, 200));
            Assert.Equal(new Vector2(200, 100), q.posizione);
        }
    }
}
