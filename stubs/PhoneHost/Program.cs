// Stand-in for the phone platform: starts the app and shows what the phone would show.
using PhoneHost;

await Phone.Run(async () =>
{
    Phone.Start();
    Console.WriteLine("Flyout: " + string.Join(" | ", Phone.FlyoutEntries()));
    Console.WriteLine("Page: " + Phone.CurrentPage().GetType().Name);
});
