/*
 * Draws a horizontal day ruler: one faint tick for each hour of the operating day taken from
 * ApplicationSettings, and a bar in RulerColor from StartTime to EndTime. Draw runs on each
 * binding-context change, clears the children, then passes the same hour count to DrawTicks and
 * DrawSegment so the ticks and the bar share one scale.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Pelrimex.AppComm
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SegmentsRulerView : AbsoluteLayout
    {

        public static readonly BindableProperty StartTimeProperty = BindableProperty.Create(nameof(StartTime), typeof(TimeSpan?), typeof(SegmentsRulerView), default(TimeSpan?), BindingMode.TwoWay, propertyChanged: RulerPropertyChanged);
        public static readonly BindableProperty EndTimeProperty = BindableProperty.Create(nameof(EndTime), typeof(TimeSpan?), typeof(SegmentsRulerView), default(TimeSpan?), BindingMode.TwoWay, propertyChanged: RulerPropertyChanged);
        public static readonly BindableProperty RulerColorProperty = BindableProperty.Create(nameof(RulerColor), typeof(Color), typeof(SegmentsRulerView), Color.Default, BindingMode.TwoWay, propertyChanged: RulerPropertyChanged);

        static void RulerPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
        }

        public TimeSpan? StartTime
        {
            get { return (TimeSpan?)GetValue(StartTimeProperty); }
            set { SetValue(StartTimeProperty, value); }
        }
        public TimeSpan? EndTime
        {
            get { return (TimeSpan?)GetValue(EndTimeProperty); }
            set { SetValue(EndTimeProperty, value); }
        }
        public Color RulerColor
        {
            get { return (Color)GetValue(RulerColorProperty); }
            set { SetValue(RulerColorProperty, value); }
        }

        /// <summary>
        /// Hour numbers, read once when the view is created.
        /// </summary>
        int dayStart = ApplicationSettings.Instance.Betriebsanfang;
        int dayEnd = ApplicationSettings.Instance.Betriebsende;


        public SegmentsRulerView()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            Draw();
        }


        void Draw()
        {
            // A new binding context replaces the ticks and the bar drawn for the previous one.
            Children.Clear();
            // A missing time counts as hour 0, and 8:30 becomes 8.5.
            var startHours = StartTime?.TotalHours ?? 0;
            var durationHours = (EndTime?.TotalHours ?? 0) - startHours;
            // An end of 0 is taken as 24; the change is kept in the field.
            if (dayEnd == 0) { dayEnd = 24; }
            var segments = dayEnd - dayStart;
            DrawTicks(segments);
            // The bar is placed from the day start, as the ticks are.
            DrawSegment(startHours - dayStart, durationHours, segments);
        }


        private void DrawTicks(int segments)
        {
            for (int i = 0; i <= segments; i++)
            {
                var v = new BoxView { Color = Color.FromRgba(.5, .5, .5, .25) };
                var p = (double)i / segments;
                // Each tick is 0.5 units wide and twice the layout's height, placed at its
                // fraction of the ruler.
                AbsoluteLayout.SetLayoutBounds(v, new Rectangle(p, 0, .5, 2d));
                AbsoluteLayout.SetLayoutFlags(v, AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.HeightProportional);
                Children.Add(v);
            }
        }

        void DrawSegment(double begin, double duration, int basis = 24)
        {
            if (basis == 0) { return; }
            // A bar that starts before the day start is cut at the start: begin -1 and duration 3
            // become begin 0 and duration 2.
            if (begin < 0)
            {
                duration += begin;
                begin = 0;
            }
            // A bar that runs past the day end is cut there: begin 10 and duration 6 on basis 12
            // give duration 2.
            if (begin + duration >= basis)
            {
                duration = basis - begin;
            }

            var width = duration / basis;
            var pos = begin / basis;
            // AbsoluteLayout puts a proportional X at x*(parent width - child width), so dividing
            // by (1 - width) puts the left edge at begin/basis: begin 3, duration 6, basis 12 give
            // pos 0.5 and a left edge at 0.25 of the width.
            if (width != 1) { pos /= (1 - width); }
            var v = new BoxView { Color = RulerColor };
            AbsoluteLayout.SetLayoutBounds(v, new Rectangle(pos, 0, width, 1.5d));
            AbsoluteLayout.SetLayoutFlags(v, AbsoluteLayoutFlags.All);
            Children.Add(v);
        }


    }
}
