/*
 * Generates random linear equations in one of two fixed forms, shows each as a row of labels, and
 * checks the typed answer against the exact solution. OnGenerateClicked picks the form and
 * coefficients and draws the row. OnSolveClicked solves from those stored coefficients, so it must
 * follow a generate call, and it updates the correct-answer count and a grade out of 10.
 */
using System.Globalization;

namespace jafna5
{
    public partial class MainPage : ContentPage
    {
        public int hitt;
        public double eink;
        public int rettsv;
        public double utkoma;
        public int fjd;
        public double rounded;
        /// <summary>
        /// Coefficients of the current equation, each a whole number from 1 to 9, shared by both
        /// handlers.
        /// </summary>
        int a, b, c, d, f, g, h;
        int equationType;

        Random rnd = new Random();

        public MainPage()
        {
            InitializeComponent();

            // Entry2 starts at "1", so fjd starts at one rather than zero.
            Entry2.Text = "1";
            fjd = 1;
            hitt = 0;
            rettsv = 0;
            eink = 0;

        }
        void AddLabel(string text)
        {
            EquationRow.Children.Add(new Label
            {
                Text = text,
                FontSize = 32,
                VerticalOptions = LayoutOptions.Center,
                TextColor = Colors.Black
            });
        }
        void OnGenerateClicked(object sender, EventArgs e)
        {
            Entry1.Text = "0";
            B2.IsEnabled = true;
            // A count that is no whole number keeps the last one.
            fjd = int.TryParse(Entry2.Text, out int n) ? n : fjd;
            hitt++;
            a = rnd.Next(1, 10);
            b = rnd.Next(1, 10);
            c = rnd.Next(1, 10);
            d = rnd.Next(1, 10);
            f = rnd.Next(1, 10);
            g = rnd.Next(1, 10);
            h = rnd.Next(1, 10);

            // Next(1, 3) excludes its upper bound, so the form is 1 or 2.
            equationType = rnd.Next(1, 3);

            // The first form has no single solution when a*f*h + c*h == g*f; another g gives one.
            while (equationType == 1 && a * f * h + c * h == g * f)
            {
                g = rnd.Next(1, 10);
            }

            EquationRow.Children.Clear();

            if (equationType == 1)
            {
                // ax - 1/b + (cx+d)/f = g*x/h
                AddLabel($"{a}");
                AddLabel("x");
                AddLabel("-");
                AddLabel("1");
                AddLabel("/");
                AddLabel($"{b}");
                AddLabel("+");
                AddLabel("(");
                AddLabel($"{c}");
                AddLabel("x");
                AddLabel("+");
                AddLabel($"{d}");
                AddLabel(")");
                AddLabel("/");
                AddLabel($"{f}");
                AddLabel("=");
                AddLabel($"{g}");
                AddLabel("x");
                AddLabel("/");
                AddLabel($"{h}");
            }
            else
            {
                // (a-b*x)/c-d = f*x/g+h*x
                AddLabel("(");
                AddLabel($"{a}");
                AddLabel("-");
                AddLabel($"{b}");
                AddLabel("x");
                AddLabel(")");
                AddLabel("/");
                AddLabel($"{c}");
                AddLabel("-");
                AddLabel($"{d}");
                AddLabel("=");
                AddLabel($"{f}");
                AddLabel("x");
                AddLabel("/");
                AddLabel($"{g}");
                AddLabel("+");
                AddLabel($"{h}");
                AddLabel("x");
            }

            B1.IsEnabled = false;

            SolutionLabel.Text = "";



        }

        void OnSolveClicked(object sender, EventArgs e)
        {
            double x = 0;

            B1.IsEnabled = true;
            if (equationType == 1)
            {
                // Multiplying ax - 1/b + (cx+d)/f = gx/h by b*f*h gives x(abfh + bch - bgf) = fh -
                // bdh. With a=2, b=1, c=1, d=1, f=2, g=1 and h=1, the denominator is 3 and x =
                // 1/3, shown as 0.333. The products are ints, but denom is a double, so the
                // division is not truncated.
                double denom = a * b * f * h + c * b * h - g * b * f;
                x = (f * h - d * b * h) / denom;
                rounded = Math.Round(x, 3);
            }
            else
            {
                // Multiplying by c*g gives x(-gb - fc - hcg) = dcg - ga. Every coefficient is
                // positive, so the denominator is negative and never zero. With a=4 and the rest
                // 1, x = -3 / -3 = 1.
                double denom = -g * b - f * c - h * c * g;
                x = (d * c * g - g * a) / denom;
                rounded = Math.Round(x, 3);
            }






            fjd = int.TryParse(Entry2.Text, out int n) ? n : fjd;
            // The answer counts only if it equals x rounded to three decimals; the invariant
            // culture requires a dot separator, and a text that is no number counts as wrong.
            if (!double.TryParse(Entry1.Text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out utkoma))
            {
                utkoma = double.NaN;
            }
            if (utkoma == rounded)
            {
                // svarið er rétt
                rettsv++;
            }
            else
            {
                rettsv = rettsv;
                // svarið er rangt
            }

            // Correct answers over fjd, scaled to 10: 3 correct with fjd 5 gives 6. If fjd is 0,
            // the double division gives infinity or NaN instead of throwing.
            eink = Math.Round(rettsv / (double)fjd * 10, 2);
            Eink.Text = Math.Round(eink, 2) + "";

            SolutionLabel.Text = $"x = {Math.Round(x, 3)}";
            B1.IsEnabled = true;
            B2.IsEnabled = false;

            // hitt rises only in OnGenerateClicked, so B1 turns off once as many equations as fjd
            // asks for have been generated and solved.
            if (hitt == fjd)
            {

                B1.IsEnabled = false;

            }
        }
    }
}
