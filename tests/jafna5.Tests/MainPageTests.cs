using Microsoft.Extensions.DependencyInjection;

namespace jafna5.Tests
{
    public class MainPageTests
    {
        // Starts the app as a platform does: MauiProgram, its IApplication, then CreateWindow.
        static MainPage Start()
        {
            var app = MauiProgram.CreateMauiApp();
            var window = (Window)app.Services.GetRequiredService<IApplication>().CreateWindow(null);
            return (MainPage)window.Page;
        }

        [Fact]
        public void StartShowsMainPageWithOneExercise()
        {
            var page = Start();

            Assert.Equal("1", page.FindByName<Entry>("Entry2").Text);
            Assert.True(page.FindByName<Button>("B1").IsEnabled);
        }
    }
}
