/*
 * Tests for loading the board layouts, the frame drawn on a pointed-at piece, sound and music
 * playback state, and the installer's registry writes. Each test reads the shared static
 * Environment, and the board tests reset it with UnloadGame before loading a layout.
 * Board.Snapshot turns the movable pieces into one string, so two layouts can be compared by
 * equality.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace DeflexionV4.Tests
{
    public class BoardTests
    {
        [Fact]
        public void EveryLayoutLoads_OnePharaohAndTwoDjedsASide_SilverIsGoldenTurnedHalfRound()
        {
            Dictionary<int, string> boards = new Dictionary<int, string>();
            foreach (int layout in new int[] { 0, 1, 2, 4 })
            {
                Environment.UnloadGame();
                Assert.True(Environment.InitializeGame(layout));
                int pharaohs = 0, djeds = 0;
                foreach (Square square in Environment.CheckBoard)
                {
                    Piece golden = square.Piece;
                    if (!(golden is MovablePiece) || golden.Color != PieceColor.Golden) continue;
                    // The square opposite is found by turning the board half round: (x, y) maps to
                    // (11 - x, 9 - y), so a Golden piece at (3, 2) is paired with the square at
                    // (8, 7).
                    Piece silver = Environment.CheckBoard[11 - square.Position.X, 9 - square.Position.Y].Piece;
                    Assert.Equal(PieceColor.Silver, silver.Color);
                    Assert.Equal(golden.Type, silver.Type);
                    // The expected angle goes through Piece.Factory rather than a raw golden.Angle
                    // + 180, which can exceed 359 when the Golden angle is 180 or more. This way
                    // it gets the same wrapping a Silver piece would get.
                    Assert.Equal(Piece.Factory(golden.Type, PieceColor.Silver, golden.Angle + 180).Angle, silver.Angle);
                    if (golden.Type == PieceType.Pharaoh) pharaohs++;
                    if (golden.Type == PieceType.Djed) djeds++;
                }
                Assert.Equal(1, pharaohs);
                Assert.Equal(2, djeds);
                boards[layout] = Board.Snapshot();
            }
            // Layouts 0, 1 and 2 must each give a different board.
            Assert.Equal(3, new HashSet<string>(new[] { boards[0], boards[1], boards[2] }).Count);
            Assert.Equal(boards[0], boards[4]);

            // The layout file is moved away so that the loader finds nothing at its usual path.
            File.Move("Layout/Pieces.xml", "Pieces.xml");
            try
            {
                Assert.False(Environment.InitializeGame(0));   // a missing layout loads nothing
                Assert.False(File.Exists("Layout/Pieces.xml"));
                // A failed load must leave the last board, layout 4, in place.
                Assert.Equal(boards[4], Board.Snapshot());
            }
            finally
            {
                // Any file written at that path is deleted first, because File.Move would fail if
                // the target already existed.
                File.Delete("Layout/Pieces.xml");
                File.Move("Pieces.xml", "Layout/Pieces.xml");
            }
        }

        [Fact]
        public void PointingShowsThePiece_FramedRedOnlyWhenItIsTheSideToMoves()
        {
            Environment.UnloadGame();
            Environment.InitializeGame(0);
            DeflecxionDrawer drawer = new DeflecxionDrawer();

            // Squares are 50 pixels wide, so the point (6*50+25, 1*50+25) is the centre of square
            // (6, 1). The corner pixel (1, 1) of the returned image is where the frame colour
            // shows.
            Color golden = drawer.GetBottom(new Point(6 * 50 + 25, 1 * 50 + 25)).GetPixel(1, 1);
            Color silver = drawer.GetBottom(new Point(5 * 50 + 25, 8 * 50 + 25)).GetPixel(1, 1);

            Assert.True(golden.R > 200 && golden.G < 60 && golden.B < 60, golden.ToString());
            Assert.True(silver.B > 150 && silver.R < 120, silver.ToString());
            // Square (4, 3) holds no piece, so there is no image to show.
            Assert.Null(drawer.GetBottom(new Point(4 * 50 + 25, 3 * 50 + 25)));
        }

        [Fact]
        public void SoundAndMusicPlayAWaveFileAndReportWhetherItPlays()
        {
            string file = Path.Combine(Application.StartupPath, "sounds", "TURN.WAV");
            Sound sound = new Sound(new Form(), file);
            Assert.False(sound.IsPlaying);
            sound.Play();
            Assert.True(sound.IsPlaying);
            sound.Stop();
            Assert.False(sound.IsPlaying);

            Music music = new Music(file, false);
            Assert.False(music.IsPlaying);
            music.Play();
            Assert.True(music.IsPlaying);
            Thread.Sleep(300);   // the clip lasts a tenth of a second
            Assert.False(music.IsPlaying);
            music.Dispose();
            sound.Dispose();
        }

        [Fact]
        public void InstallWritesTheRegistrationKeysAndTheDate_AReinstallKeepsTheFirstDate()
        {
            // Passing false means a missing key does not throw, so the first Install always starts
            // from an empty tree.
            Registry.LocalMachine.DeleteSubKeyTree(@"Software\smile", false);

            new Installer1().Install(new Hashtable());

            Assert.NotNull(Registry.LocalMachine.OpenSubKey(@"Software\Miscosoftware\QQSmile\regist\Registrarion Name"));
            Assert.NotNull(Registry.LocalMachine.OpenSubKey(@"Software\Miscosoftware\QQSmile\regist\Registrarion Code"));
            RegistryKey install = Registry.LocalMachine.CreateSubKey(@"Software\smile\yym\install");
            Assert.Equal(DateTime.Now.Date.ToString(), install.GetValue("install"));

            // A marker value is written so the second Install can be seen to leave the stored date
            // alone.
            install.SetValue("install", "first");
            new Installer1().Install(new Hashtable());
            Assert.Equal("first", Registry.LocalMachine.OpenSubKey(@"Software\smile\yym\install").GetValue("install"));
        }
    }
}
