using System.Globalization;
using Microsoft.Extensions.DependencyInjection;

namespace jafna5.Tests
{
    public class MainPageTests
    {
        static readonly string[] Forms =
        {
            "a x - 1 / b + ( c x + d ) / f = g x / h",
            "( a - b x ) / c - d = f x / g + h x"
        };

        // Starts the app as a platform does: MauiProgram, its IApplication, then CreateWindow.
        static MainPage Start()
        {
            var app = MauiProgram.CreateMauiApp();
            var window = (Window)app.Services.GetRequiredService<IApplication>().CreateWindow(null);
            return (MainPage)window.Page;
        }

        static void Click(MainPage page, string name) => ((IButton)page.FindByName<Button>(name)).Clicked();

        static string Text(MainPage page, string name) => page.FindByName<Label>(name).Text;

        static string[] Shown(MainPage page) =>
            page.FindByName<HorizontalStackLayout>("EquationRow").Select(view => ((Label)view).Text).ToArray();

        // Clicks B1, checks that the shown equation has one of the two forms with digits 1 to 9 in
        // the letters' places, and solves it: both sides are linear in x, so their difference at
        // x = 0 and x = 1 gives x. Rounded to eight decimals, an x that lies halfway at the third
        // decimal stays exactly halfway, as the page's quotient of whole numbers does.
        static double Next(MainPage page)
        {
            Click(page, "B1");
            var shown = Shown(page);
            var form = Forms.Single(f => f.Split(' ').Length == shown.Length).Split(' ');
            var v = new Dictionary<string, double>();
            for (int i = 0; i < form.Length; i++)
            {
                if ("abcdfgh".Contains(form[i]))
                {
                    v[form[i]] = int.Parse(shown[i]);
                    Assert.InRange(v[form[i]], 1, 9);
                }
                else
                {
                    Assert.Equal(form[i], shown[i]);
                }
            }
            Func<double, double> difference = form.Length == 20
                ? x => v["a"] * x - 1 / v["b"] + (v["c"] * x + v["d"]) / v["f"] - v["g"] * x / v["h"]
                : x => (v["a"] - v["b"] * x) / v["c"] - v["d"] - (v["f"] * x / v["g"] + v["h"] * x);
            // A slope that is not zero is at least 1/81; one that is zero but for rounding leaves
            // no single solution.
            var slope = difference(1) - difference(0);
            Assert.InRange(Math.Abs(slope), 1e-9, double.MaxValue);
            return Math.Round(-difference(0) / slope, 8);
        }

        static void Answer(MainPage page, double answer)
        {
            page.FindByName<Entry>("Entry1").Text = answer.ToString(CultureInfo.InvariantCulture);
            Click(page, "B2");
        }

        [Fact]
        public void StartShowsMainPageWithOneExercise()
        {
            var page = Start();

            Assert.Equal("1", page.FindByName<Entry>("Entry2").Text);
            Assert.True(page.FindByName<Button>("B1").IsEnabled);
        }

        [Fact]
        public void NewExerciseShowsAnEquationAndLocksB1()
        {
            var page = Start();
            // Next checks that each equation has a single solution; without a check of the
            // coefficients about one in 430 had none, so 3000 of them find it all but surely.
            page.FindByName<Entry>("Entry2").Text = "3000";
            for (int i = 0; i < 3000; i++)
            {
                var x = Next(page);

                Assert.Equal("0", page.FindByName<Entry>("Entry1").Text);
                Assert.False(page.FindByName<Button>("B1").IsEnabled);
                Assert.True(page.FindByName<Button>("B2").IsEnabled);
                Answer(page, x);
            }
        }

        [Fact]
        public void CheckCountsTheRoundedSolutionRight()
        {
            var page = Start();
            var x = Math.Round(Next(page), 3);
            Answer(page, x);

            Assert.Equal("10", Text(page, "Eink"));
            Assert.StartsWith("x = ", Text(page, "SolutionLabel"));
            Assert.Equal(x, double.Parse(Text(page, "SolutionLabel").Substring(4)));
            Assert.False(page.FindByName<Button>("B1").IsEnabled);
            Assert.False(page.FindByName<Button>("B2").IsEnabled);

            // An answer that is no number counts as wrong.
            page = Start();
            Next(page);
            page.FindByName<Entry>("Entry1").Text = "";
            Click(page, "B2");
            Assert.Equal("0", Text(page, "Eink"));
        }

        [Fact]
        public void GradeIsRightAnswersOutOfTheNumberOfExercises()
        {
            var page = Start();
            page.FindByName<Entry>("Entry2").Text = "3";
            var offsets = new[] { 0, 1, 0 };
            var grades = new[] { 3.33, 3.33, 6.67 };
            for (int i = 0; i < 3; i++)
            {
                var x = Next(page);
                Assert.Equal("", Text(page, "SolutionLabel"));
                Answer(page, Math.Round(x, 3) + offsets[i]);

                Assert.Equal(grades[i], double.Parse(Text(page, "Eink")));
                Assert.Equal(i < 2, page.FindByName<Button>("B1").IsEnabled);
            }

            // A number of exercises that is no whole number keeps the last one, 1 at the start.
            page = Start();
            page.FindByName<Entry>("Entry2").Text = "";
            Answer(page, Math.Round(Next(page), 3));
            Assert.Equal("10", Text(page, "Eink"));
            Assert.False(page.FindByName<Button>("B1").IsEnabled);
        }

        [Fact]
        public void LockedButtonsKeepTheEquationAndCountAnAnswerOnce()
        {
            var page = Start();
            var x = Next(page);
            var shown = Shown(page);
            Click(page, "B1");
            Assert.Equal(shown, Shown(page));

            Answer(page, Math.Round(x, 3));
            Click(page, "B2");
            Assert.Equal("10", Text(page, "Eink"));
        }
    }
}
