/*
 * Takes the shared game fixture from the main menu into a round and checks that its borders,
 * population and flowers match the Add lines in the data files.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace Flie.Tests
{
    [Collection("game")]
    public class StartTests
    {
        readonly GameFixture _game;

        public StartTests(GameFixture game)
        {
            _game = game;
        }

        static int Adds(string path)
        {
            return File.ReadLines(path).Count(l => l.StartsWith("Add"));
        }

        static string[] Points(string path)
        {
            // Strips the three-letter Add prefix, so a line Add(5,7) yields (5,7), the same form
            // the flower check builds.
            return File.ReadLines(path).Where(l => l.StartsWith("Add")).Select(l => l.Substring(3)).ToArray();
        }

        [Fact]
        public void TheGameStartsInTheMainMenuWithItsMusicAndBuildsARoundFromTheDataFiles()
        {
            _game.Run(() =>
            {
                // Flyf's state is static and the fixture is shared across the collection, so the
                // menu is reset first.
                Flyf._isStart = false;
                Flyf._currentMenu = Flyf._mainMenu;
                Assert.True(_game.FramesUntil(() => Flyf._currentCue.Name == "LiveItAgain" && Flyf._currentCue.IsPlaying, 60));
                Assert.Same(Flyf._mainMenu, Flyf._currentMenu);

                _game.StartRound(true);
                Assert.True(Flyf._isStart);
                Assert.False(Flyf._isIntro);
                Assert.Equal(Adds("map/1.flyfborder"), Border._list.Count);
                // This is one more than the NPC lines because the first entry is the one Flyf._up
                // belongs to.
                Assert.Equal(Adds("obj/1.flyfnpc") + 1, Population._list.Count);
                Assert.Same(Flyf._up._belong, Population._list.First.Value);
                Assert.Equal(Points("obj/1.flyfflw"),
                    Flower._list.Take(Adds("obj/1.flyfflw")).Select(f => "(" + f._PosMap.X + "," + f._PosMap.Y + ")"));
                // Steps 48 frames of the started round after the checks.
                _game.Frames(48);
            });
        }
    }
}
