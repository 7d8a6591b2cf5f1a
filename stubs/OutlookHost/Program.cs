// Stand-in for Outlook itself: the host example. It starts the add-in the way Outlook does (AddInHost) and then reads
// commands for Outlook's part from stdin; other lines go to the UC client stand-in.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Cyteren.OutlookAddIn;

namespace OutlookHost
{
    /// <summary>
    /// Runs the add-in in a console process rather than in Outlook's window: commands arrive as
    /// lines on stdin instead of clicks. Each line is split into words, with double quotes keeping
    /// spaces inside one word. A line that matches none of the commands goes to the UC client's
    /// HandleCommand.
    /// </summary>
    internal static class Program
    {
        private const string Help = @"Outlook commands:
  folders                          list the folders and their items
  show panel                       click the ribbon's Show Panel button
  select <folder> [<item> ...]     show the folder in the explorer and select items (by index or name)
  open <item>                      open an item of the explorer's folder in an inspector
  close explorer                   close the explorer window
  quit
The panel (its view model; the WPF view cannot run under Mono):
  panel                            connection, active calls, call protocol, selected numbers, sync status
  panel search <text>              type into the search box; panel call <n|number> calls a result or a number
  panel protocol <n>               click call protocol entry n; panel end <n> ends active call n
  panel open <n>                   click active call n's name (opens its contact)
  panel settings | panel sync      the settings button (opens the dialog) and the sync button
Other lines go to the UC client stand-in. Quote names with spaces: select Inbox ""Call back"".";

        [STAThread]
        private static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: mono OutlookHost.exe <data.xml>");
                return 2;
            }
            using (var host = AddInHost.Start(args[0]))
            {
                Console.WriteLine($"Outlook {host.Application.Version}: add-in connected, settings at {Path.Combine(Constants.AppDataPath, "settings.xml")}. Type help.");
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    var words = Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Cast<Match>().Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();
                    if (words.Length == 0)
                        continue;
                    try
                    {
                        switch (string.Join(" ", words.Take(2)).ToLowerInvariant())
                        {
                            case "quit":
                                return 0;
                            case "help":
                                Console.WriteLine(Help);
                                break;
                            case "folders":
                                foreach (var folder in host.Session.AllFolders)
                                {
                                    Console.WriteLine($"Outlook: {folder.Path} ({folder.DefaultItemType}{(folder.IsSharePointFolder ? ", SharePoint" : "")})");
                                    int index = 0;
                                    foreach (IOlItem item in folder.Items)
                                        Console.WriteLine($"Outlook:   {++index}: {item.Title}");
                                }
                                break;
                            case "show panel":
                                Console.WriteLine($"Outlook: clicking '{host.ShowPanelButton?.Caption}'");
                                host.ShowPanel();
                                Console.WriteLine("Outlook: panel shown");
                                break;
                            case "panel":
                            case "panel search":
                            case "panel call":
                            case "panel protocol":
                            case "panel end":
                            case "panel open":
                            case "panel settings":
                            case "panel sync":
                                Panel(host, words.Skip(1).ToArray());
                                break;
                            case "close explorer":
                                host.CloseExplorer();
                                Console.WriteLine($"Outlook: explorer closed, {host.Application.Explorers.Count} open");
                                break;
                            default:
                                if (words[0] == "select" && words.Length > 1)
                                {
                                    int handlers = host.Select(words[1], words.Skip(2).ToArray());
                                    Console.WriteLine($"Outlook: {host.Explorer.Selection.Count} item(s) selected in {words[1]}; SelectionChange reached {handlers} handler(s)");
                                }
                                else if (words[0] == "open" && words.Length == 2)
                                {
                                    host.Open(words[1]);
                                }
                                else if (!host.UcClient.HandleCommand(line, Console.Out))
                                {
                                    Console.WriteLine("Unknown command; type help");
                                }
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine($"Outlook: {words[0]} failed: {ex.GetType().Name}: {ex.Message}");
                    }
                }
            }
            return 0;
        }

        private static void Panel(AddInHost host, string[] words)
        {
            var panel = host.Panel;
            var argument = string.Join(" ", words.Skip(1));
            switch (words.FirstOrDefault())
            {
                case "search":
                    panel.SearchText = argument;
                    SpinWait.SpinUntil(() => host.OnPanel(() => panel.AutoCompleteMessage) != OutlookAddInStrings.AutocompleteWaitMessage, 5000);
                    break;
                case "call":
                    var items = host.OnPanel(() => panel.AutoCompleteItems.ToList());
                    if (int.TryParse(argument, out var n) && n >= 1 && n <= items.Count)
                        panel.PlaceCallCommand.Execute(items[n - 1]);
                    else
                        panel.PlaceCall(argument);
                    break;
                case "protocol":
                    panel.CallLogEntryClicked(host.OnPanel(() => panel.CallLogEntries[int.Parse(argument) - 1]));
                    break;
                case "end":
                    host.OnPanel(() => panel.ActiveCalls[int.Parse(argument) - 1]).EndCallCommand.Execute(null);
                    break;
                case "open":
                    var openContact = host.OnPanel(() => panel.ActiveCalls[int.Parse(argument) - 1]).OpenContactCommand;
                    if (openContact.CanExecute(null))
                        openContact.Execute(null);
                    else
                        Console.WriteLine($"Panel: call {argument} has no contact to open");
                    break;
                case "settings":
                    panel.SettingsCommand.Execute(null);
                    break;
                case "sync":
                    panel.SyncCommand.Execute(null);
                    break;
            }
            Thread.Sleep(500);
            Console.WriteLine(host.OnPanel(() => string.Join(Environment.NewLine, new[]
            {
                $"Panel: {(panel.IsConnected ? "connected" : panel.ConnectionMessage)}; sync: {panel.SyncStatusText} [{panel.SyncButtonCaption}]",
                $"Panel: search '{panel.SearchText}': {panel.AutoCompleteMessage}"
            }.Concat(panel.AutoCompleteItems.Select((x, i) => $"Panel:   {i + 1}: {x.DisplayName} {x.NumberWithNumberName}"))
            .Concat(panel.ActiveCalls.Select((x, i) => $"Panel: call {i + 1}: {x.CallTypeText} {x.Number} {x.FullName} {x.CompanyName} {x.State} {x.Time}"))
            .Concat(panel.CallLogEntries.Select((x, i) => $"Panel: protocol {i + 1}: {x.DisplayText} ({x.State})"))
            .Concat(panel.SelectedContacts.SelectMany(c => c.Numbers.Select(x => $"Panel: contact {c.FullName}: {x.NumberNameTranslated} {x.Number}")))
            .Concat(panel.MailNumbers.Select(x => $"Panel: mail number {x.Number}")))));
        }
    }
}
