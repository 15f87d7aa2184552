/*
 * Code-behind for a duties list page: tapping a cell clears the list's selection and runs the
 * bound view model's details command, while each cell's SkiaSharp canvas is cleared and, for
 * invalid duties, covered with diagonal hatching in a faded badge color.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Prism.Commands;
using Unity;
using SkiaSharp.Views.Forms;
using SkiaSharp;

namespace Pelrimex.AppComm
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DutiesPage : ContentPageBase, IDisposable
    {
        public DutiesPage()
        {
            InitializeComponent ();
            WireViewModelEvents();
        }
        void DutyCell_OnTapped(object sender, EventArgs e)
        {           
            var cell = sender as Cell;

            if(cell != null)
            {
                // Setting SelectedItem to null removes the selected state the tap left on the
                // list.
                var listView = cell.Parent as ListView;
                if (listView != null)
                    listView.SelectedItem = null;
            }

            var viewModel = (cell?.BindingContext) as DutyViewModel;
            // The command runs only when it exists and CanExecute accepts this view model, which
            // is also the command parameter.
            if (viewModel?.ShowDetailsCommand != null && viewModel.ShowDetailsCommand.CanExecute(viewModel))
                viewModel.ShowDetailsCommand.Execute(viewModel);
        }

        void SKCanvasView_DrawHatching(object sender, SKPaintSurfaceEventArgs e)
        {
            var bindable = sender as BindableObject;
            var viewModel = bindable?.BindingContext as DutyViewModel;

             SKImageInfo info = e.Info;
             SKCanvas canvas = e.Surface.Canvas;

             var parentColor = SKColor.Parse("#A0A0A0");

            try
            {
                // Clearing first keeps earlier strokes from showing through on redraw; valid
                // duties end with an empty canvas.
                canvas.Clear();

                // The stroke color is the badge text color with its alpha scaled to two-thirds.
                parentColor = viewModel.BadgeTextColor.MultiplyAlpha(0.667).ToSKColor();

                if(viewModel != null && viewModel.InvalidDuty)
                {                   
                    int hatchingStep = 8;
                    using SKPaint paint = new SKPaint { IsAntialias = true, 
                                                  Style = SKPaintStyle.Stroke, 
                                                  Color = parentColor, 
                                                  StrokeWidth = 1 };

                    var canvasHeight = info.Height;
                    // Each line rises 45 degrees from (x, height) to (x + height, 0). With height
                    // 20 and width 50, x runs -24, -8, 8, 24, 40, so the first line's top ends
                    // left of the edge.
                    int xOffset = -canvasHeight - hatchingStep / 2;

                    while(xOffset < info.Width)
                    {
                        canvas.DrawLine(xOffset, info.Height, xOffset + canvasHeight, 0, paint);
                        // Stepping by twice hatchingStep leaves 16 pixels between lines.
                        xOffset += hatchingStep * 2;
                    }                
                }
            }
            catch(Exception)
            {
            }
        }

        ~DutiesPage()
        {
        }

        public void Dispose()
        {
        }
    }
}
