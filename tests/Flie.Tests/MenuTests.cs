using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Flie.Tests
{
    /// <summary>
    /// Menus, keys, endings, records and music, driven as Flyf drives them: Flyf.ms and the
    /// current menu's Run, and keys through Flyf.HandleKey.
    /// </summary>
    [Collection("game")]
    public class MenuTests
    {
        readonly GameFixture _game;

        public MenuTests(GameFixture game)
        {
            _game = game;
        }

        static void Kill(Population p)
        {
            foreach (Flyer f in p._Members)
                f.EnergyChange(-f._Energy);
        }

        [Fact]
        public void MainMenuOpensEachMenuAndComesBackThroughBackAndExitEndsTheGame()
        {
            _game.Run(() =>
            {
                Flyf._isStart = false;
                Flyf._currentMenu = Flyf._mainMenu;
                int[] backs = { 2, 3, 1, 0 };
                Menu[] opened = { MainMenu._modeMenu, MainMenu._optionsMenu, MainMenu._recordMenu, MainMenu._keyMenu };
                for (int i = 0; i < 4; i++)
                {
                    GameFixture.Click(Flyf._mainMenu, i);
                    Assert.Same(opened[i], Flyf._currentMenu);
                    GameFixture.Click(Flyf._currentMenu, backs[i]);
                    Assert.Same(Flyf._mainMenu, Flyf._currentMenu);
                }

                bool exiting = false;
                EventHandler<ExitingEventArgs> handler = (s, e) => { exiting = true; e.Cancel = true; };
                _game.Game.Exiting += handler;
                GameFixture.Click(Flyf._mainMenu, 4);
                _game.Frames(1);
                _game.Game.Exiting -= handler;
                Flyf._isExit = false;
                Assert.True(exiting);
            });
        }

        [Fact]
        public void EveryMainMenuButtonFadesInFromTransparent()
        {
            _game.Run(() =>
            {
                MainMenu menu = new MainMenu();
                Button[] buttons = (Button[])GameFixture.Field(menu, "_buttons");
                Flyf.ms = GameFixture.Mouse(0, 0, ButtonState.Released);
                for (int frame = 0; frame < 17; frame++)
                {
                    menu.Run();
                    Assert.All(buttons, b => Assert.Equal(15 * (frame + 1), b._renderColor.A));
                }
            });
        }

        [Fact]
        public void ModeMenuSetsTheModeShowsTheIntroAndRStartsTheRound()
        {
            _game.Run(() =>
            {
                foreach (bool normal in new[] { true, false })
                {
                    Flyf._isStart = false;
                    Flyf._currentMenu = MainMenu._modeMenu;
                    GameFixture.Click(MainMenu._modeMenu, normal ? 0 : 1);
                    Assert.Equal(normal, Flyf._isNormalMode);
                    Assert.True(Flyf._isIntro);
                    _game.Key(Keys.R);
                    Assert.False(Flyf._isIntro);
                    Assert.True(Flyf._isStart);
                }
            });
        }

        [Fact]
        public void InARoundRPausesFShowsTheManualAndEscOpensTheInGameMenuKeepingTheRound()
        {
            _game.Run(() =>
            {
                _game.StartRound(true);
                _game.Key(Keys.R);
                Assert.True(Flyf._isPause);
                _game.Key(Keys.R);
                Assert.False(Flyf._isPause);

                _game.Key(Keys.F);
                Assert.True(Flyf._isShowManual && Flyf._isPause);
                _game.Frames(1);
                _game.Key(Keys.F);
                Assert.False(Flyf._isShowManual || Flyf._isPause);

                UserPlayer player = Flyf._up;
                _game.Key(Keys.Escape);
                Assert.False(Flyf._isStart);
                Assert.Same(Flyf._insideMenu, Flyf._currentMenu);
                _game.Frames(2);
                GameFixture.Click(Flyf._insideMenu, 0);
                _game.Frames(1);
                Assert.True(Flyf._isStart);
                Assert.Same(player, Flyf._up);
            });
        }

        [Fact]
        public void InGameMenuSavesTheTimeByTheModesRuleAndTheNextStartBuildsANewRound()
        {
            _game.Run(() =>
            {
                Record._normalRecords = new List<int>();
                Record._angelRecords = new List<int>();
                _game.StartRound(true);
                _game.Key(Keys.Escape);
                GameFixture.Click(Flyf._insideMenu, 1, 10);
                Assert.Same(MainMenu._optionsMenu, Flyf._currentMenu);
                GameFixture.Click(MainMenu._optionsMenu, 3);
                Assert.Same(Flyf._insideMenu, Flyf._currentMenu);

                Flyf._roundTime = 2400;
                GameFixture.Click(Flyf._insideMenu, 2, 10);
                Assert.Empty(Record._normalRecords);
                Flyf._isGameWin = true;
                GameFixture.Click(Flyf._insideMenu, 2);
                Assert.Same(Flyf._mainMenu, Flyf._currentMenu);
                Assert.Equal(new[] { 100 }, Record._normalRecords);
                Assert.Equal(new[] { "100", "End" }, File.ReadAllLines("pdata/normal.flyfrecord"));

                UserPlayer player = Flyf._up;
                _game.StartRound(false);
                Assert.NotSame(player, Flyf._up);
                Assert.False(Flyf._isGameWin);
                Assert.True(Flyf._roundTime < 24);

                Flyf._roundTime = 480;
                Flyf._isGameOver = true;
                _game.Key(Keys.Escape);
                GameFixture.Click(Flyf._insideMenu, 3, 10);
                Flyf._isExit = false;
                Assert.Equal(new[] { 20 }, Record._angelRecords);
                Assert.Equal(new[] { "20", "End" }, File.ReadAllLines("pdata/angel.flyfrecord"));
            });
        }

        [Fact]
        public void OptionsToggleFullScreenApplyEachResolutionAndSetTheMusicVolume()
        {
            _game.Run(() =>
            {
                Flyf._isStart = false;
                Flyf._currentMenu = MainMenu._optionsMenu;
                MainMenu._optionsMenu._super = Flyf._mainMenu;
                Button[] buttons = (Button[])GameFixture.Field(MainMenu._optionsMenu, "_buttons");
                object fullScreen = GameFixture.Field(MainMenu._optionsMenu, "_buttonFullScrn");
                object window = GameFixture.Field(MainMenu._optionsMenu, "_buttonWindow");
                Assert.Same(fullScreen, buttons[0]);
                GameFixture.Click(MainMenu._optionsMenu, 0);
                Assert.True(Flyf.graphics.IsFullScreen);
                Assert.Same(window, buttons[0]);
                GameFixture.Click(MainMenu._optionsMenu, 0);
                Assert.False(Flyf.graphics.IsFullScreen);
                Assert.Same(fullScreen, buttons[0]);

                GameFixture.Click(MainMenu._optionsMenu, 1);
                Assert.Same(OptionsMenu._resolutionMenu, Flyf._currentMenu);
                int[,] sizes = { { 1024, 768 }, { 1400, 1050 }, { 1600, 1200 }, { 1280, 800 }, { 1680, 1050 }, { 1440, 900 } };
                int[] button = { 0, 1, 2, 3, 5, 4 };
                for (int i = 0; i < 6; i++)
                {
                    MainMenu main = Flyf._mainMenu;
                    GameFixture.Click(Flyf._currentMenu, button[i]);
                    _game.Frames(1);
                    Assert.Equal(sizes[i, 0], Flyf._screenSize.X);
                    Assert.Equal(sizes[i, 1], Flyf._screenSize.Y);
                    Assert.Equal(sizes[i, 0], _game.Game.GraphicsDevice.PresentationParameters.BackBufferWidth);
                    Assert.Equal(sizes[i, 1], _game.Game.GraphicsDevice.PresentationParameters.BackBufferHeight);
                    Assert.NotSame(main, Flyf._mainMenu);
                    Assert.Same(OptionsMenu._resolutionMenu, Flyf._currentMenu);
                    Assert.Same(Flyf._mainMenu, MainMenu._optionsMenu._super);
                    Assert.Equal(sizes[i, 1] - 150, Flyf._pressKeyR._PosScrn.Y);
                }
                GameFixture.Click(Flyf._currentMenu, 6);
                Assert.Same(MainMenu._optionsMenu, Flyf._currentMenu);

                GameFixture.Click(MainMenu._optionsMenu, 2);
                Assert.Same(OptionsMenu._soundMenu, Flyf._currentMenu);
                Slipper slider = (Slipper)GameFixture.Field(OptionsMenu._soundMenu, "_soundSlip");
                Button block = slider._slipBlock;
                int x = (int)block._posScrn.X + 5, y = (int)block._posScrn.Y + 5;
                // The track runs 250 from 10 left of the slider: its middle is half volume.
                int middle = (int)slider._PosScrn.X - 10 + 125;
                Flyf.ms = GameFixture.Mouse(x, y, ButtonState.Pressed);
                OptionsMenu._soundMenu.Run();
                Flyf.ms = GameFixture.Mouse(middle, y, ButtonState.Pressed);
                OptionsMenu._soundMenu.Run();
                Flyf.ms = GameFixture.Mouse(middle, y, ButtonState.Released);
                OptionsMenu._soundMenu.Run();
                float[] volume = (float[])typeof(AudioCategory).GetField("_volume", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Flyf._musicCategory);
                Assert.Equal(0.5f, Flyf._maxVolume, 2);
                Assert.Equal(Flyf._maxVolume, volume[0]);
                // Dragged to the track's very end: full volume.
                int end = (int)slider._PosScrn.X - 10 + 250;
                Flyf.ms = GameFixture.Mouse(middle + 5, y, ButtonState.Pressed);
                OptionsMenu._soundMenu.Run();
                Flyf.ms = GameFixture.Mouse(end, y, ButtonState.Pressed);
                OptionsMenu._soundMenu.Run();
                Flyf.ms = GameFixture.Mouse(end, y, ButtonState.Released);
                OptionsMenu._soundMenu.Run();
                Assert.Equal(1f, Flyf._maxVolume);
                slider.SetRate(1f);
                OptionsMenu._soundMenu.Run();
                Assert.Equal(1f, volume[0]);
            });
        }

        /// <summary>Glyphs the record menu draws, by colour, as rows of glyph counts top down.</summary>
        static int[] Rows(List<SpriteBatchItem> items, Color color)
        {
            return items.Where(item => item.vertexTL.Color == color)
                .GroupBy(item => item.vertexTL.Position.Y).OrderBy(g => g.Key).Select(g => g.Count()).ToArray();
        }

        class SpriteBatchItem
        {
            public VertexPositionColorTexture vertexTL;
        }

        List<SpriteBatchItem> DrawnGlyphs(Action<SpriteBatch> draw)
        {
            SpriteBatch sb = new SpriteBatch(_game.Game.GraphicsDevice);
            sb.Begin();
            draw(sb);
            object batcher = GameFixture.Field(sb, "_batcher");
            Array list = (Array)GameFixture.Field(batcher, "_batchItemList");
            int count = (int)GameFixture.Field(batcher, "_batchItemCount");
            string[] sheets = { "_number", "_symbol" };
            object[] textures = sheets.Select(s => typeof(Word).GetField(s, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).ToArray();
            List<SpriteBatchItem> glyphs = new List<SpriteBatchItem>();
            for (int i = 0; i < count; i++)
            {
                object item = list.GetValue(i);
                if (textures.Contains(GameFixture.Field(item, "Texture")))
                    glyphs.Add(new SpriteBatchItem { vertexTL = (VertexPositionColorTexture)GameFixture.Field(item, "vertexTL") });
            }
            sb.End();
            return glyphs;
        }

        [Fact]
        public void RecordsListTenOfEachModeBestFirstAndCleanRecordsEmptiesBothFiles()
        {
            _game.Run(() =>
            {
                Record._normalRecords = new List<int>();
                Record._angelRecords = new List<int>();
                // 700 s shows as 11'40" (6 glyphs), 5 s as 0'5" (4 glyphs).
                Record.UpdateAngel(700);
                Record.UpdateNormal(5);
                for (int i = 0; i < 11; i++)
                {
                    Record.UpdateAngel(5);
                    Record.UpdateNormal(700);
                }
                List<SpriteBatchItem> glyphs = DrawnGlyphs(MainMenu._recordMenu.Display);
                Assert.Equal(new[] { 6, 4, 4, 4, 4, 4, 4, 4, 4, 4 }, Rows(glyphs, Color.Blue));
                Assert.Equal(new[] { 4, 6, 6, 6, 6, 6, 6, 6, 6, 6 }, Rows(glyphs, Color.Red));
                // Written at another scale, the glyphs are spaced by that scale: 25 each at 1.
                glyphs = DrawnGlyphs(sb => Word.Write(sb, "1'5", 0, 0, Color.Red, 2));
                Assert.Equal(new[] { 0f, 50f, 100f }, glyphs.Select(g => g.vertexTL.Position.X));

                Flyf._currentMenu = MainMenu._recordMenu;
                GameFixture.Click(MainMenu._recordMenu, 0);
                Assert.Empty(Record._normalRecords);
                Assert.Empty(Record._angelRecords);
                Assert.Equal(new[] { "End" }, File.ReadAllLines("pdata/normal.flyfrecord"));
                Assert.Equal(new[] { "End" }, File.ReadAllLines("pdata/angel.flyfrecord"));
            });
        }

        [Fact]
        public void EachModeEndsByItsRuleAndTheTimeStopsWhenTheRoundIsDecided()
        {
            _game.Run(() =>
            {
                Assert.Equal(TimeSpan.FromSeconds(1.0 / 24.0), _game.Game.TargetElapsedTime);

                _game.StartRound(true);
                Flyf._up.EnergyChange(-Flyf._up._Energy);
                Assert.True(_game.FramesUntil(() => Flyf._isGameOver, 10));
                Assert.False(Flyf._isGameWin);

                _game.StartRound(true);
                foreach (Population p in Population._list.Skip(1))
                    Kill(p);
                Assert.True(_game.FramesUntil(() => Flyf._isGameWin, 10));
                uint time = Flyf._roundTime;
                _game.Frames(5);
                Assert.Equal(time, Flyf._roundTime);

                _game.StartRound(false);
                int groups = Population._list.Count;
                int fewestAlive = (groups + 2) / 3;
                foreach (Population p in Population._list.Skip(fewestAlive).ToList())
                    Kill(p);
                Assert.True(_game.FramesUntil(() => Population._list.Count == fewestAlive, 10));
                Assert.False(Flyf._isGameOver);
                Kill(Population._list.Last.Value);
                Assert.True(_game.FramesUntil(() => Flyf._isGameOver, 10));
            });
        }

        [Fact]
        public void MusicFollowsTheMenusTheRoundAndAnAttackOnThePlayersGroupAfterTheFadeDown()
        {
            _game.Run(() =>
            {
                Flyf._isStart = false;
                Flyf._currentMenu = Flyf._mainMenu;
                Assert.True(_game.FramesUntil(() => Flyf._currentCue.Name == "LiveItAgain" && Flyf._musicVolume >= Flyf._maxVolume, 80));

                _game.StartRound(true);
                foreach (string cue in new[] { "MaidWithTheFlaxenHair", "EnduringMovement" })
                {
                    Assert.True(_game.FramesUntil(() => Flyf._currentCue.Name == cue || Flyf._musicVolume <= 0.1f, 40));
                    Assert.NotEqual(cue, Flyf._currentCue.Name);
                    Assert.True(_game.FramesUntil(() => Flyf._currentCue.Name == cue, 5));
                    Assert.True(Flyf._currentCue.IsPlaying);
                    Assert.True(_game.FramesUntil(() => Flyf._musicVolume >= Flyf._maxVolume, 40));
                    Flyf._up._belong._isAttacked = true;
                    Flyf._up._belong._beAttackedTime = 1000;
                }
                Flyf._up._belong._beAttackedTime = 0;
            });
        }
    }
}
