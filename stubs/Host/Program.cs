// Stand-in for the MAUI platform (Android, iOS, Windows, macOS), which does not run here: a
// console host that starts the app through MauiProgram, shows the page as text and passes
// typed clicks (`click NAME`) and text (`type NAME TEXT`) to it, a line at a time.
using jafna5;
using Microsoft.Extensions.DependencyInjection;

var app = MauiProgram.CreateMauiApp();
var window = (Window)app.Services.GetRequiredService<IApplication>().CreateWindow(null);
var page = (ContentPage)window.Page;
Console.WriteLine(Show(page.Content));

string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', 3);
    if (words[0] == "click")
        ((IButton)page.FindByName<Button>(words[1])).Clicked();
    else if (words[0] == "type")
        page.FindByName<Entry>(words[1]).Text = words.Length > 2 ? words[2] : "";
    Console.WriteLine();
    Console.WriteLine(Show(page.Content));
}

static string Show(IView view) => view switch
{
    ScrollView scroll => Show(scroll.Content),
    HorizontalStackLayout row => string.Join(" ", row.Select(Show)),
    Layout layout => string.Join("\n", layout.Select(Show)),
    Label label => label.Text,
    Entry entry => $"[{entry.StyleId}: {entry.Text}]",
    Button button => $"<{button.StyleId}: {button.Text}>" + (button.IsEnabled ? "" : " (disabled)"),
    _ => ""
};
