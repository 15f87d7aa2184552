// Stand-in for the renderers of the phone, which cannot be had here: draws the visible page as
// text, numbering every element a command can act on.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Pelrimex.AppComm;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using NavigationPage = Xamarin.Forms.NavigationPage;

namespace AppCommHost
{
    /// <summary>
    /// One drawing of the screen: its text and the elements behind its numbers. A ListView row
    /// is a Cell, a TableView cell is a Cell; the rest are views.
    /// </summary>
    public class Screen
    {
        private static readonly Dictionary<Color, string> ColorNames = typeof(Color).GetFields(BindingFlags.Public | BindingFlags.Static)
            .Where(x => x.FieldType == typeof(Color)).GroupBy(x => (Color)x.GetValue(null)).ToDictionary(x => x.Key, x => x.First().Name);

        private readonly List<object> targets = new List<object>();

        public Screen(Page page, Page menu, object dialog, string notice)
        {
            Page = page;
            var text = new StringBuilder();
            var shown = menu ?? page;
            var navigationPage = page?.Parent as NavigationPage;
            text.AppendLine("== " + (menu != null ? "Menu" : page?.Title) + (navigationPage?.StackDepth > 1 && menu == null ? "   (back)" : "") + " ==");
            if (menu == null && page != null && page.ToolbarItems.Any())
                text.AppendLine("toolbar: " + string.Join(" | ", page.ToolbarItems.Select(x => Enabled(x.Text, x.IsEnabled))));
            foreach (var line in shown == null ? new List<string>() : Lines(shown))
                text.AppendLine(line);

            if (dialog is AlertArguments alert)
                text.AppendLine("!! " + alert.Title + ": " + alert.Message + "   [" + string.Join("] [", new[] { alert.Accept, alert.Cancel }.Where(x => x != null)) + "]");
            else if (dialog is ActionSheetArguments sheet)
                text.AppendLine("!! " + sheet.Title + ": [" + string.Join("] [", sheet.Buttons.Concat(new[] { sheet.Destruction, sheet.Cancel }).Where(x => x != null)) + "]");
            if (notice != null)
                text.AppendLine("-> " + notice);
            Text = text.ToString();
        }

        public Page Page { get; }

        public string Text { get; }

        public object Target(int number) => number >= 1 && number <= targets.Count ? targets[number - 1] : null;

        public override string ToString() => Text;

        private string Number(object target)
        {
            targets.Add(target);
            return "[" + targets.Count + "] ";
        }

        private static string Enabled(string text, bool enabled) => enabled ? text : "(" + text + ")";

        private List<string> Lines(Element element)
        {
            var lines = new List<string>();
            if (element is VisualElement visual && !visual.IsVisible)
                return lines;

            switch (element)
            {
                case ContentPage page:
                    return page.Content == null ? lines : Lines(page.Content);
                case ScrollView scrollView:
                    return Lines(scrollView.Content);
                case ContentView contentView:
                    return contentView.Content == null ? lines : Lines(contentView.Content);
                case SegmentsRulerView ruler:
                    return lines;
                case StackLayout stack when stack.Orientation == StackOrientation.Horizontal:
                    var parts = stack.Children.Select(x => string.Join(" | ", Lines(x))).Where(x => x.Length > 0).ToList();
                    if (parts.Any())
                        lines.Add(string.Join("  ", parts));
                    return lines;
                case Layout layout:
                    // Children are written one under another in the order they were added, so a
                    // Grid's rows, columns and any overlap are not placed as a renderer would
                    // place them.
                    foreach (var child in ((IElementController)layout).LogicalChildren)
                        lines.AddRange(Lines(child));
                    return lines;
                case ListView listView:
                    return ListLines(listView);
                case TableView tableView:
                    foreach (var section in tableView.Root)
                    {
                        if (!string.IsNullOrWhiteSpace(section.Title))
                            lines.Add("-- " + section.Title + " --");
                        foreach (var cell in section)
                            lines.Add(CellLine(cell, numbered: cell is ViewCell viewCell && Tappable(viewCell)));
                    }
                    return lines;
            }

            var line = ViewLine(element as View);
            if (!string.IsNullOrWhiteSpace(line))
                lines.Add(line);
            return lines;
        }

        private List<string> ListLines(ListView listView)
        {
            var lines = new List<string>();
            if (listView.HeaderElement != null)
                lines.AddRange(Lines(listView.HeaderElement));
            var cells = ((ITemplatedItemsView<Cell>)listView).TemplatedItems;
            // Every row of the list is written at once, with no scrolling, whereas a renderer
            // creates only the rows in view.
            for (var index = 0; index < cells.Count; index++)
                lines.Add(CellLine(cells[index], numbered: true));
            if (cells.Count == 0)
                lines.Add("(empty list)");
            return lines;
        }

        private string CellLine(Cell cell, bool numbered)
        {
            var number = numbered ? Number(cell) : "";
            string line;
            switch (cell)
            {
                case TextCell textCell:
                    line = textCell.Text + (string.IsNullOrEmpty(textCell.Detail) ? "" : " - " + textCell.Detail);
                    break;
                case EntryCell entryCell:
                    line = entryCell.Label + ": " + Number(entryCell) + "«" + entryCell.Text + "»";
                    break;
                case ViewCell viewCell:
                    line = string.Join(" | ", Lines(viewCell.View)).Replace("\n", "; ");
                    break;
                default:
                    line = cell.ToString();
                    break;
            }
            if (cell.ContextActions.Any())
                line += "   {" + string.Join(", ", cell.ContextActions.Select(x => Enabled(x.Text, x.IsEnabled))) + "}";
            return number + line;
        }

        /// <summary>
        /// A cell with a Tapped handler and nothing inside that takes a tap itself.
        /// </summary>
        private static bool Tappable(ViewCell cell)
        {
            var tapped = typeof(Cell).GetField("Tapped", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(cell);
            return tapped != null && !(cell.View is Layout layout && Descendants(layout).Any(x => x is Button || x is Entry || x is Picker));
        }

        internal static IEnumerable<Element> Descendants(Element element)
        {
            if (element == null)
                yield break;
            foreach (var child in ((IElementController)element).LogicalChildren)
            {
                yield return child;
                foreach (var descendant in Descendants(child))
                    yield return descendant;
            }
        }

        private string ViewLine(View view)
        {
            switch (view)
            {
                case Label label:
                    var text = label.FormattedText?.ToString() ?? label.Text;
                    if (string.IsNullOrWhiteSpace(text))
                        return null;
                    text = text.Trim().Replace("\n\n", "\n");
                    return (label.GestureRecognizers.OfType<TapGestureRecognizer>().Any() ? Number(label) : "") + text;
                case Entry entry:
                    return Number(entry) + "«" + (entry.IsPassword && !string.IsNullOrEmpty(entry.Text) ? new string('*', entry.Text.Length) : entry.Text ?? "") + "»" + (entry.IsEnabled ? "" : " (disabled)");
                case Editor editor:
                    return Number(editor) + "«" + editor.Text + "»";
                case Button button:
                    return Number(button) + Enabled("<" + button.Text + ">", button.IsEnabled);
                case Picker picker:
                    var items = picker.Items;
                    return Number(picker) + Enabled((picker.Title ?? "pick") + ": " + (picker.SelectedIndex >= 0 && picker.SelectedIndex < items.Count ? items[picker.SelectedIndex] : "-"), picker.IsEnabled) + " {" + string.Join(" | ", items) + "}";
                case DatePicker datePicker:
                    return Number(datePicker) + Enabled(datePicker.Date.ToString("yyyy-MM-dd"), datePicker.IsEnabled) + " (from " + datePicker.MinimumDate.ToString("yyyy-MM-dd") + ")";
                case Switch toggle:
                    return Number(toggle) + (toggle.IsToggled ? "[on]" : "[off]");
                // A BoxView whose colour is less than half opaque draws nothing here, though a
                // renderer still paints it faintly.
                case BoxView box when box.Color.A >= 0.5:
                    return "━━ " + (ColorNames.TryGetValue(box.Color, out var name) ? name : box.Color.ToHex());
                case ActivityIndicator indicator:
                    return indicator.IsRunning ? "(busy)" : null;
                case TintedImage image:
                    return "●";
                case SKCanvasView canvas:
                    // The canvas is painted once off screen at a fixed 320 by 48 rather than at
                    // its laid-out size, and the only thing shown is whether any pixel is not
                    // transparent.
                    using (var painted = canvas.PaintOffscreen(320, 48))
                        return painted.Pixels.Any(x => x.Alpha != 0) ? "/// hatched" : null;
            }
            // Views of any other type, images among them, take no line here, while a renderer
            // draws them.
            return null;
        }
    }
}
