/*
 * Checks game rules that run without a window: where Nature.Cramer puts a line crossing, how
 * Collision.Handle pushes a ball out of a line, and how Record writes and reloads its two lists.
 * Parallel test runs are turned off because the record test changes the current directory, which
 * the whole process shares.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Flie;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Flie.Tests
{
    /// <summary>
    /// Rules the round rests on that need no window: crossing a border, being pushed out of one,
    /// and the record files.
    /// </summary>
    public class RulesTests
    {
        /// <summary>
        /// A bare Fliebject that adds only a radius, so collision can be tested on a position and a
        /// size alone.
        /// </summary>
        class Ball : Fliebject
        {
            public Ball(float x, float y, float radius)
                : base(x, y, 0, 0)
            {
                _radius = radius;
            }
        }

        [Fact]
        public void CramerAndIsOnLineTellACrossingSegmentFromOneThatPassesBy()
        {
            Line border = new Line(1000, 2000, 3000, 2000);
            Line crossing = new Line(new Vctr2(1500, 1800), new Vctr2(1600, 2300));
            // The crossing segment moves 100 in x for every 500 in y, so going from y 1800 to y
            // 2000 (200 up) puts it at x 1500 + 40 = 1540.
            Vctr2 cross = Nature.Cramer(crossing, border);
            Assert.Equal(1540, cross.X, 2);
            Assert.Equal(2000, cross.Y, 2);
            Assert.True(cross.IsOnLine(crossing) && cross.IsOnLine(border));

            Line passing = new Line(new Vctr2(3500, 1800), new Vctr2(3600, 2300));
            // These lines would meet at x 3540, past the border's end at 3000, so the point is not
            // on both segments.
            Vctr2 miss = Nature.Cramer(passing, border);
            Assert.False(miss.IsOnLine(passing) && miss.IsOnLine(border));
            Line parallel = new Line(new Vctr2(1000, 1900), new Vctr2(3000, 1900));
            // Parallel lines have no crossing point, so Cramer returns null.
            Assert.Null(Nature.Cramer(parallel, border));
        }

        [Fact]
        public void CollisionPushesAnObjectOutAlongTheLineNormal()
        {
            Line floor = new Line(1000, 2000, 3000, 2000);
            Ball ball = new Ball(2000, 1980, 30);
            // The centre sits 20 above the floor and the radius is 30, so the ball overlaps by 10
            // and is pushed up by 10; the returned point is the foot of the normal under the
            // centre.
            Vctr2 foot = Collision.Handle(ball, floor);
            Assert.Equal(2000, foot.X, 2);
            Assert.Equal(2000, foot.Y, 2);
            Assert.Equal(0, ball._fixSpd.X, 3);
            Assert.Equal(-10, ball._fixSpd.Y, 3);
            Assert.Same(floor, ball._currentNearLine);

            // A ball 100 away is out of reach, and one at x 3200 lies past the segment's end, so
            // both give null.
            Assert.Null(Collision.Handle(new Ball(2000, 1900, 30), floor));
            Assert.Null(Collision.Handle(new Ball(3200, 1990, 30), floor));
        }

        [Fact]
        public void RecordsRoundTripAndAnEmptyFileThrows()
        {
            string saved = Directory.GetCurrentDirectory();
            string dir = Path.Combine(Path.GetTempPath(), "flie-records-" + Guid.NewGuid());
            Directory.CreateDirectory(Path.Combine(dir, "pdata"));
            // Record uses relative paths under pdata, so the test runs inside a fresh temp folder.
            Directory.SetCurrentDirectory(dir);
            try
            {
                Record._normalRecords = new List<int> { 30, 95 };
                Record._angelRecords = new List<int> { 12, 400, 61 };
                Record.Write();
                // The lists are cleared first, so the asserts prove that Load refilled them from
                // the files.
                Record._normalRecords = null;
                Record._angelRecords = null;
                Record.Load();
                Assert.Equal(new[] { 30, 95 }, Record._normalRecords);
                Assert.Equal(new[] { 12, 400, 61 }, Record._angelRecords);

                // An empty angel file makes Load throw a plain Exception, the exact type
                // Assert.Throws requires.
                File.WriteAllText("pdata/angel.flyfrecord", "");
                Assert.Throws<Exception>(() => Record.Load());
            }
            finally
            {
                // The directory is restored before the delete so that later tests don't run in a
                // removed folder.
                Directory.SetCurrentDirectory(saved);
                Directory.Delete(dir, true);
            }
        }
    }
}
