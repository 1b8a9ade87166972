using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;

// Each test opens its own window and GL context; one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Melbebex.Tests
{
    /// <summary>
    /// Drives a real Game1 as Game.Run does: its own Initialize and LoadContent, then its own
    /// Update and Draw, each Update with a GameTime the test chooses and with keys given to the
    /// list that MonoGame's Keyboard.GetState reads. Shapes come from a Random whose shape pick
    /// the test sets; the floor and the game-over shuffle keep their random types.
    /// </summary>
    sealed class Partita : IDisposable
    {
        const BindingFlags Tutti = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;
        /// <summary>A time with no gravity step, floor refill or shuffle, late enough for a T turn.</summary>
        public const int Quieto = 1555;
        /// <summary>A time with a gravity step at level 1000, and no refill or shuffle.</summary>
        public const int Gravita = 2005;

        sealed class Dado : Random
        {
            public int Forma;
            public override int Next(int minValue, int maxValue)
            {
                return maxValue == 7 ? Forma : base.Next(minValue, maxValue);
            }
        }

        public readonly Game1 Gioco = new Game1();
        readonly Dado dado = new Dado();
        readonly List<Keys> tasti = (List<Keys>)typeof(Keyboard).GetField("_keys", Tutti).GetValue(null);

        /// <summary>Starts the game; with a shape, restarts it with R so that piece is the one falling.</summary>
        public Partita(int forma = -1)
        {
            tasti.Clear();
            typeof(Game1).GetField("random", Tutti).SetValue(Gioco, dado);
            Chiama("DoInitialize");
            if (forma < 0)
                return;
            Aggiorna(0);
            dado.Forma = forma;
            Premi(Keys.R);
        }

        object Chiama(string nome, params object[] argomenti)
        {
            return typeof(Game).GetMethod(nome, Tutti).Invoke(Gioco, argomenti);
        }

        public T Campo<T>(string nome)
        {
            return (T)typeof(Game1).GetField(nome, Tutti).GetValue(Gioco);
        }

        public Oggetto[,] Matrice => Campo<Oggetto[,]>("matrice");
        public int X => Campo<int>("x");
        public int Y => Campo<int>("y");
        public bool Finita => Campo<bool>("gameover");
        /// <summary>Set by Game.Exit: the game loop closes the window at its next step.</summary>
        public bool Chiusa => (bool)typeof(Game).GetField("_shouldExit", Tutti).GetValue(Gioco);
        /// <summary>The shape the next spawn takes.</summary>
        public int Prossima { set { dado.Forma = value; } }

        /// <summary>One Update at ms, with these keys held.</summary>
        public void Aggiorna(int ms, params Keys[] premuti)
        {
            tasti.Clear();
            tasti.AddRange(premuti);
            Chiama("Update", new GameTime(TimeSpan.FromMilliseconds(ms), TimeSpan.FromMilliseconds(16)));
        }

        /// <summary>Presses and releases each key in turn, in quiet Updates.</summary>
        public void Premi(params Keys[] sequenza)
        {
            foreach (Keys k in sequenza)
            {
                Aggiorna(Quieto, k);
                Aggiorna(Quieto);
            }
        }

        /// <summary>Plays a string of moves: D holds Down for one Update, L, R and U press Left, Right and Up.</summary>
        public void Mosse(string mosse)
        {
            foreach (char m in mosse)
                if (m == 'D')
                    Aggiorna(Quieto, Keys.Down);
                else
                    Premi(m == 'L' ? Keys.Left : m == 'R' ? Keys.Right : Keys.Up);
        }

        /// <summary>Holds Down until the piece lands.</summary>
        public void Atterra()
        {
            for (int i = 0; i < 30 && !Gioco.down; i++)
                Aggiorna(Quieto, Keys.Down);
        }

        /// <summary>Gives these cells a type, as a stack would.</summary>
        public void Metti(int tipo, params int[] cxy)
        {
            for (int i = 0; i < cxy.Length; i += 2)
            {
                Matrice[cxy[i], cxy[i + 1]].type = tipo;
                Matrice[cxy[i], cxy[i + 1]].texture = Gioco.Content.Load<Texture2D>("" + tipo);
            }
        }

        /// <summary>The cells of rows 0 to 26 holding this type, by column then row: "4,0 4,1".</summary>
        public string Celle(int tipo)
        {
            var celle = new List<string>();
            for (int c = 0; c < 10; c++)
                for (int d = 0; d < 27; d++)
                    if (Matrice[c, d].type == tipo)
                        celle.Add(c + "," + d);
            return string.Join(" ", celle);
        }

        /// <summary>
        /// Draws a frame of the game, or what disegna draws, into a target of the back buffer's
        /// size, and returns it as the player would see it.
        /// </summary>
        public Color[] Schermo(Action disegna = null)
        {
            var schermo = new RenderTarget2D(Gioco.GraphicsDevice, Gioco.GraphicsDevice.PresentationParameters.BackBufferWidth, Gioco.GraphicsDevice.PresentationParameters.BackBufferHeight);
            Gioco.GraphicsDevice.SetRenderTarget(schermo);
            if (disegna == null)
                Chiama("Draw", new GameTime());
            else
                disegna();
            Gioco.GraphicsDevice.SetRenderTarget(null);
            var pixel = new Color[schermo.Width * schermo.Height];
            schermo.GetData(pixel);
            schermo.Dispose();
            return pixel;
        }

        public static Color Pixel(Color[] schermo, int x, int y)
        {
            return schermo[y * 1024 + x];
        }

        /// <summary>The colour a texture of one colour shows on screen, tinted GhostWhite as Oggetto draws it.</summary>
        public Color Tinta(string nome)
        {
            var colore = new Color[1];
            Gioco.Content.Load<Texture2D>(nome).GetData(0, new Rectangle(0, 0, 1, 1), colore, 0, 1);
            return new Color(colore[0].ToVector4() * Color.GhostWhite.ToVector4());
        }

        public static bool Simile(Color a, Color b)
        {
            return Math.Abs(a.R - b.R) <= 2 && Math.Abs(a.G - b.G) <= 2 && Math.Abs(a.B - b.B) <= 2;
        }

        public static IEnumerable<(int c, int r)> Punti(string celle)
        {
            return celle.Split(' ').Select(t => t.Split(',')).Select(a => (int.Parse(a[0]), int.Parse(a[1])));
        }

        /// <summary>The same cells moved dc columns and dr rows.</summary>
        public static string Sposta(string celle, int dc, int dr)
        {
            return string.Join(" ", Punti(celle).Select(p => (c: p.c + dc, r: p.r + dr)).OrderBy(p => p.c).ThenBy(p => p.r).Select(p => p.c + "," + p.r));
        }

        /// <summary>The shape of the cells, wherever they stand.</summary>
        public static string Forma(string celle)
        {
            return Sposta(celle, -Punti(celle).Min(p => p.c), -Punti(celle).Min(p => p.r));
        }

        public void Dispose()
        {
            tasti.Clear();
            // The short looping song can be restarted while the game disposes it; stopping it first
            // keeps its playing source out of the pool that the next game's song takes from.
            MediaPlayer.Stop();
            Gioco.Dispose();
            // Dispose leaves this game's GL context in a static list that the next game loop
            // deletes; by then SDL has shut down and the context is gone, so deleting it crashes.
            ((List<IntPtr>)typeof(GraphicsDevice).GetField("_disposeContexts", Tutti).GetValue(null)).Clear();
        }
    }
}
