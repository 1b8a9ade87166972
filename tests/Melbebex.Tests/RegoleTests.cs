/*
 * Checks the rules under the player-facing jobs. Each case builds a position with Partita moves
 * and Metti, often adding blocking cells of another type. It then applies one key, a landing or a
 * single Update, and compares the piece's cells, the blockers and the counters. Shapes, types and
 * cell strings use the same encoding as GiocoTests.Forme. The times Quieto and Gravita decide
 * whether an Update carries a gravity step.
 */
using System.Linq;
using Microsoft.Xna.Framework.Input;
using Xunit;
using static Melbebex.Tests.Partita;

namespace Melbebex.Tests
{
    /// <summary>The rules the jobs rest on: free-cell tests, turns at the walls, landing and row clearing.</summary>
    public class RegoleTests
    {
        /// <summary>
        /// Each row gives the shape, its cell type, the moves that place it, the key to try, and a
        /// free cell (c, d) that the move or turn would need. For example, shape 2 after DDDDD sits
        /// at 4,5 4,6 5,6 5,7, and Right would need 5,5.
        /// </summary>
        [Theory]
        [InlineData(2, 3, "DDDDDDDD", 'L', 4, 10)]
        [InlineData(2, 3, "DDDDD", 'R', 5, 5)]
        [InlineData(2, 3, "UDDDDD", 'R', 7, 5)]
        [InlineData(2, 3, "UDDDDD", 'L', 3, 6)]
        [InlineData(3, 5, "DDDDDDDD", 'L', 3, 10)]
        [InlineData(3, 5, "UDDDDD", 'L', 2, 5)]
        [InlineData(3, 5, "UDDDDD", 'R', 6, 6)]
        [InlineData(0, 1, "DDDDD", 'U', 6, 5)]
        [InlineData(4, 4, "DDDDD", 'U', 4, 6)]
        [InlineData(4, 4, "UUULLLLDDDDD", 'U', 1, 7)]
        [InlineData(5, 6, "DDDDD", 'L', 3, 6)]
        [InlineData(6, 7, "DDDDD", 'R', 5, 5)]
        public void Mossa_o_giro_su_una_cella_presa_e_rifiutato(int forma, int tipo, string mosse, char tasto, int c, int d)
        {
            using (var p = new Partita(forma))
            {
                p.Mosse(mosse);
                string prima = p.Celle(tipo);
                // tipo % 7 + 1 is always a different type, with 7 wrapping to 1, so the blocker
                // never counts among the piece's cells.
                p.Metti(tipo % 7 + 1, c, d);
                p.Mosse(tasto.ToString());
                // A refused move or turn leaves every cell in place and the blocker untouched.
                Assert.Equal(prima, p.Celle(tipo));
                Assert.Equal(tipo % 7 + 1, p.Matrice[c, d].type);
            }
        }

        /// <summary>
        /// Pieces pushed against a wall and turned must end with all four cells inside columns 0 to
        /// 9; the line in column 9 turns flat into 6,5..9,5.
        /// </summary>
        [Theory]
        [InlineData(0, 1, "RRRRRDDDDD", "6,5 7,5 8,5 9,5")]
        [InlineData(2, 3, "RRRRDDDDD", "7,6 8,5 8,6 9,5")]
        [InlineData(3, 5, "LLLLDDDDD", "0,5 1,5 1,6 2,6")]
        public void Al_muro_il_giro_si_sposta_dentro_il_campo(int forma, int tipo, string mosse, string dopo)
        {
            using (var p = new Partita(forma))
            {
                p.Mosse(mosse + "U");
                Assert.Equal(dopo, p.Celle(tipo));
            }
        }

        [Fact]
        public void La_T_ai_muri_gira_di_un_solo_verso_per_pressione()
        {
            using (var p = new Partita(4))
            {
                // o1 at x 3 turns to v2 at x 1.
                p.Mosse("LLDDDDDU");
                p.Mosse("U");
                Assert.Equal("1,6 2,5 2,6 3,6", p.Celle(4));
                Assert.Equal((1, 6), (p.X, p.Y));
                // o2 at x 1 turns to v1 at x 0.
                p.Mosse("ULU");
                Assert.Equal("0,6 1,6 1,7 2,6", p.Celle(4));
                Assert.Equal((0, 6), (p.X, p.Y));
            }
        }

        [Fact]
        public void La_T_posata_al_muro_e_quattro_Su_non_rompono_la_partita()
        {
            using (var p = new Partita(4))
            {
                // The T is taken to the left wall, landed, then turned four times after landing.
                p.Mosse("LL");
                p.Atterra();
                p.Mosse("UUUU");
                // Five Updates a second apart, each at a gravity time, let the game spawn and move
                // the next T. The field must then hold the landed T and the new one, eight type 4
                // cells, with the floor still full.
                for (int i = 0; i < 5; i++)
                    p.Aggiorna(Gravita + 1000 * i);
                Assert.Equal(8, Punti(p.Celle(4)).Count());
                Assert.DoesNotContain(0, Enumerable.Range(0, 30).Select(i => p.Matrice[i % 10, 27 + i / 10].type));
            }
        }

        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        [InlineData(2)]
        [InlineData(3)]
        public void La_linea_distesa_si_posa_su_una_cella_sotto_ognuna_delle_sue_colonne(int colonna)
        {
            using (var p = new Partita(0))
            {
                // U lays the line flat across columns 4 to 7, and a single cell on row 20 under
                // any one of them must stop it on row 19.
                p.Mosse("U");
                p.Metti(2, 4 + colonna, 20);
                p.Atterra();
                Assert.True(p.Gioco.down);
                Assert.Equal("4,19 5,19 6,19 7,19", p.Celle(1));
                Assert.Equal(2, p.Matrice[4 + colonna, 20].type);
            }
        }

        [Theory]
        [InlineData(0, 1, "U")]
        [InlineData(4, 4, "U")]
        [InlineData(4, 4, "UUU")]
        public void Giu_porta_il_pezzo_girato_fino_al_pavimento(int forma, int tipo, string mosse)
        {
            using (var p = new Partita(forma))
            {
                p.Mosse(mosse);
                // Turned pieces held Down must reach the floor, with their lowest cell on row 26.
                p.Atterra();
                Assert.True(p.Gioco.down);
                Assert.Equal(26, Punti(p.Celle(tipo)).Max(q => q.r));
            }
        }

        [Theory]
        [InlineData(1, 2, 5, 1, true)]
        [InlineData(1, 2, 4, 3, false)]
        [InlineData(2, 3, 4, 0, true)]
        [InlineData(3, 5, 5, 0, true)]
        public void Un_pezzo_nuovo_senza_posto_finisce_la_partita_senza_cancellare_celle(int forma, int tipo, int c, int d, bool finita)
        {
            using (var p = new Partita(0))
            {
                // The first line lands so that the next Update spawns the shape set by Prossima.
                // The type 7 cell sits on one of that shape's spawn cells, except 4,3, which lies
                // just below the block's spawn cells 4,0 4,1 5,0 5,1.
                p.Atterra();
                p.Metti(7, c, d);
                p.Prossima = forma;
                p.Aggiorna(Quieto);
                Assert.Equal(finita, p.Finita);
                // The blocking cell keeps its type whether or not the game ends.
                Assert.Equal(7, p.Matrice[c, d].type);
                if (!finita)
                    Assert.Equal((string)GiocoTests.Forme[forma][2], p.Celle(tipo));
            }
        }

        [Theory]
        [InlineData(1, 2, "DDDDDDDD", 2, 10, 3, 10, "LL", "2,8 2,9 3,8 3,9")]
        [InlineData(0, 1, "UDDDDDDDD", 8, 9, 8, 9, "R", "5,8 6,8 7,8 8,8")]
        public void Un_pezzo_spinto_su_una_sporgenza_si_posa_al_passo_di_gravita(int forma, int tipo, string mosse, int c1, int d1, int c2, int d2, string spinta, string dopo)
        {
            using (var p = new Partita(forma))
            {
                // In the first case the block sits at 4,8 4,9 5,8 5,9 after eight Downs. Two Lefts
                // move it over the cells at 2,10 and 3,10, and the next gravity Update must land
                // it at 2,8..3,9 with the ledge kept.
                p.Mosse(mosse);
                p.Metti(7, c1, d1, c2, d2);
                p.Mosse(spinta);
                p.Aggiorna(Gravita);
                Assert.True(p.Gioco.down);
                Assert.Equal(dopo, p.Celle(tipo));
                Assert.Equal(7, p.Matrice[c1, d1].type);
                Assert.Equal(7, p.Matrice[c2, d2].type);
            }
        }

        [Theory]
        [InlineData(0, 1, 23, Keys.Right, "5,23 5,24 5,25 5,26")]
        [InlineData(1, 2, 25, Keys.Left, "3,25 3,26 4,25 4,26")]
        [InlineData(2, 3, 24, Keys.Up, "4,25 5,24 5,25 6,24")]
        [InlineData(3, 5, 24, Keys.Up, "3,24 4,24 4,25 5,25")]
        public void Un_tasto_nell_aggiornamento_che_posa_il_pezzo_non_lo_spezza(int forma, int tipo, int y, Keys tasto, string dopo)
        {
            using (var p = new Partita(forma))
            {
                // Down is held until the piece's Y is one above y. Then one Update holds Down with
                // another key, and the piece must land with its four cells intact at the given
                // cells.
                while (p.Y < y - 1)
                    p.Aggiorna(Quieto, Keys.Down);
                p.Aggiorna(Quieto, Keys.Down, tasto);
                Assert.True(p.Gioco.down);
                Assert.Equal(dopo, p.Celle(tipo));
            }
        }

        [Fact]
        public void Piu_righe_piene_spariscono_in_una_sola_scansione()
        {
            using (var p = new Partita(0))
            {
                // Rows 24 and 26 are full except column 9, row 25 lacks columns 8 and 9, and 3,23
                // sits above them. The line dropped into column 9 completes rows 24 and 26 only.
                for (int c = 0; c < 9; c++)
                    p.Metti(2, c, 24, c, 26);
                for (int c = 0; c < 8; c++)
                    p.Metti(2, c, 25);
                p.Metti(2, 3, 23);
                p.Mosse("RRRRR");
                p.Atterra();
                p.Prossima = 4;
                p.Aggiorna(Quieto);
                // Both rows go in one pass. Cells above drop: the line keeps 9,25 9,26, row 25
                // falls to row 26 and 3,23 falls to 3,25. The score is 200 points, two rows,
                // countdown 8.
                Assert.Equal("9,25 9,26", p.Celle(1));
                Assert.Equal("0,26 1,26 2,26 3,25 3,26 4,26 5,26 6,26 7,26", p.Celle(2));
                Assert.Equal(new[] { 200, 2, 8 }, new[] { p.Gioco.punt, p.Gioco.line_t, p.Gioco.line_u });
            }
        }

        [Theory]
        [InlineData(1000, 500, 2, "4,1 5,1 5,2 6,1")]
        [InlineData(1, 1, 1, "4,2 5,2 5,3 6,2")]
        public void La_decima_riga_alza_il_livello_e_dimezza_il_periodo(int periodo, int nuovo, int livello, string dopo)
        {
            using (var p = new Partita(0))
            {
                // line_u 1 makes this single cleared row the tenth, so the level rises: period
                // 1000 halves to 500, and period 1 stays 1.
                p.Gioco.level = periodo;
                p.Gioco.line_u = 1;
                for (int c = 0; c < 10; c++)
                    if (c != 4)
                        p.Metti(2, c, 26);
                p.Atterra();
                p.Prossima = 4;
                p.Aggiorna(Quieto);
                Assert.Equal(new[] { nuovo, livello, 10, 1 }, new[] { p.Gioco.level, p.Gioco.n_l, p.Gioco.line_u, p.Gioco.line_t });
                // Gravity now steps at 2505 ms, which level 1000 never does; level 1 steps on every Update.
                p.Aggiorna(2505);
                // The T spawned at 4,0 5,0 5,1 6,0, so its rows show how far gravity has moved it.
                Assert.Equal(dopo, p.Celle(4));
            }
        }
    }
}
