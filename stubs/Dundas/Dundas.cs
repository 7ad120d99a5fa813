// Stand-in for Dundas.Charting.WinControl (a commercial chart control): the members that StatisticsUI's chart panel
// calls, kept as settings and drawn by the ZedGraph package at each paint (first chart area only).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZedGraph;

namespace Dundas.Charting.WinControl
{
	public enum AxisEnabled { Auto, True, False }

	public enum ScrollBarButtonStyle { None, ResetZoom }

	public enum GradientType { None, TopBottom }

	public enum ChartDashStyle { NotSet, Solid }

	public enum MarkerStyle { None, Circle }

	public enum TickMarkStyle { None, Outside }

	public enum ChartColorPalette { None, Pastel }

	public class Grid
	{
		public bool Enabled = true;
		public Color LineColor = Color.Black;
	}

	public class TickMark
	{
		public bool Enabled = true;
		public TickMarkStyle Style = TickMarkStyle.Outside;
	}

	public class LabelStyle
	{
		public bool Enabled = true;
		public Font Font;
	}

	public class AxisScrollBar
	{
		public ScrollBarButtonStyle Buttons;
		public Color BackColor, ButtonColor, LineColor;
	}

	public class AxisDataView
	{
		public bool Zoomable = true;
		public double Position = double.NaN;

		// The view starts there once a view size is set; none is set here, so the whole axis shows.
		public void Scroll(DateTime position)
		{
			Position = new XDate(position);
		}
	}

	public class Axis
	{
		public bool Margin = true;
		public bool LabelsAutoFit = true;
		public string Title = "";
		public Color LineColor = Color.Black;
		public AxisEnabled Enabled = AxisEnabled.Auto;
		public Grid MajorGrid = new Grid();
		public TickMark MajorTickMark = new TickMark();
		public TickMark MinorTickMark = new TickMark { Enabled = false };
		public LabelStyle LabelStyle = new LabelStyle();
		public AxisScrollBar ScrollBar = new AxisScrollBar();
		public AxisDataView View = new AxisDataView();

		internal void Apply(ZedGraph.Axis axis, bool shown)
		{
			axis.IsVisible = shown;
			axis.Title.Text = Title;
			axis.Title.IsVisible = Title.Length > 0;
			axis.Color = LineColor;
			axis.MajorGrid.IsVisible = MajorGrid.Enabled;
			axis.MajorGrid.Color = MajorGrid.LineColor;
			axis.MajorTic.Size = MajorTickMark.Enabled && MajorTickMark.Style != TickMarkStyle.None ? 5 : 0;
			axis.MinorTic.Size = MinorTickMark.Enabled ? 2.5f : 0;
			axis.Scale.IsVisible = LabelStyle.Enabled;
			if (LabelStyle.Font != null)
			{
				axis.Scale.FontSpec.Family = LabelStyle.Font.FontFamily.Name;
				axis.Scale.FontSpec.IsBold = LabelStyle.Font.Bold;
			}
			axis.Scale.MinGrace = axis.Scale.MaxGrace = Margin ? 0.1 : 0;
		}
	}

	public class ChartCursor
	{
		public Color SelectionColor;
		public bool UserEnabled, UserSelection;
	}

	public class ChartArea
	{
		public string Name;
		/// <summary>
		/// AxisX2, ShadowColor and CursorX.SelectionColor are kept but never read by Draw, so
		/// setting them changes nothing on screen in this stub.
		/// </summary>
		public Axis AxisX = new Axis(), AxisX2 = new Axis(), AxisY = new Axis(), AxisY2 = new Axis();
		public Color BackColor = Color.White, BackGradientEndColor = Color.White, BorderColor = Color.Black, ShadowColor;
		public GradientType BackGradientType;
		public ChartDashStyle BorderStyle;
		public ChartCursor CursorX = new ChartCursor();
	}

	public class LegendItem
	{
		public string Name;
		public Color Color;
		public int ShadowOffset;
	}

	public class Legend
	{
		public string Name;
		public StringAlignment Alignment;
		public Color BorderColor = Color.Black;
		public int ShadowOffset;
		public List<LegendItem> CustomItems = new List<LegendItem>();
	}

	public class DataPointCollection
	{
		internal PointPairList Points = new PointPairList();
		internal bool XIsDate;

		public void DataBindXY(IEnumerable xValues, IEnumerable yValues)
		{
			Points.Clear();
			IEnumerator y = yValues.GetEnumerator();
			foreach (object x in xValues)
			{
				y.MoveNext();
				XIsDate = x is DateTime;
				Points.Add(XIsDate ? (double)new XDate((DateTime)x) : Convert.ToDouble(x), Convert.ToDouble(y.Current));
			}
		}
	}

	public class Series
	{
		public string Name;
		/// <summary>
		/// ChartType is kept but never read. Every series is drawn as a line in this stub, whereas
		/// in Dundas it chooses the chart type, such as column or area.
		/// </summary>
		public string ChartType = "Line";
		public Color Color = Color.Empty, BorderColor;
		public int BorderWidth = 1, ShadowOffset, MarkerBorderWidth = 1, MarkerSize = 5;
		public MarkerStyle MarkerStyle;
		public bool ShowInLegend = true;
		public Color[] PaletteCustomColors;
		public DataPointCollection Points = new DataPointCollection();

		public Series() { }

		public Series(string name) { Name = name; }
	}

	/// <summary>A list whose changes repaint the chart.</summary>
	public class ChartList<T> : List<T>
	{
		private Control chart;

		internal ChartList(Control chart) { this.chart = chart; }

		public new void Add(T item) { base.Add(item); chart.Invalidate(); }

		public new void Clear() { base.Clear(); chart.Invalidate(); }
	}

	public class SeriesCollection : ChartList<Series>
	{
		internal SeriesCollection(Control chart) : base(chart) { }

		public void Add(string name) { Add(new Series(name)); }
	}

	public class Chart : ZedGraphControl, ISupportInitialize
	{
		/// <summary>
		/// A series without a color takes these colors in turn by its index, whatever Palette or
		/// PaletteCustomColors hold. For example, the seventh uncolored series gets SkyBlue again.
		/// In Dundas the palette settings choose these colors instead.
		/// </summary>
		private static readonly Color[] PastelColors = { Color.SkyBlue, Color.LimeGreen, Color.MediumOrchid, Color.LightCoral, Color.SteelBlue, Color.YellowGreen };

		public ChartList<ChartArea> ChartAreas;
		public ChartList<Legend> Legends;
		public SeriesCollection Series;
		public ChartColorPalette Palette;

		public Chart()
		{
			ChartAreas = new ChartList<ChartArea>(this);
			Legends = new ChartList<Legend>(this);
			Series = new SeriesCollection(this);
			IsShowContextMenu = false;
			IsEnableVZoom = false;
		}

		public void BeginInit() { }

		public void EndInit() { Invalidate(); }

		protected override void OnPaint(PaintEventArgs e)
		{
			Draw();
			base.OnPaint(e);
		}

		/// <summary>Puts the settings, series and legend items into the ZedGraph pane.</summary>
		private void Draw()
		{
			GraphPane pane = GraphPane;
			pane.Title.IsVisible = false;
			pane.CurveList.Clear();
			ChartArea area = ChartAreas.Count > 0 ? ChartAreas[0] : new ChartArea();
			pane.Chart.Fill = area.BackGradientType == GradientType.TopBottom ? new Fill(area.BackColor, area.BackGradientEndColor, 90f) : new Fill(area.BackColor);
			pane.Chart.Border.Color = area.BorderColor;
			pane.Chart.Border.IsVisible = area.BorderStyle != ChartDashStyle.NotSet;
			area.AxisX.Apply(pane.XAxis, true);
			area.AxisY.Apply(pane.YAxis, true);
			area.AxisY2.Apply(pane.Y2Axis, area.AxisY2.Enabled == AxisEnabled.True);
			pane.XAxis.Type = Series.Exists(s => s.Points.XIsDate) ? AxisType.Date : AxisType.Linear;
			IsEnableHZoom = area.AxisX.View.Zoomable && area.CursorX.UserSelection;
			for (int i = 0; i < Series.Count; i++)
			{
				Series s = Series[i];
				Color color = s.Color.IsEmpty ? PastelColors[i % PastelColors.Length] : s.Color;
				LineItem curve = pane.AddCurve(s.Name, s.Points.Points, color, s.MarkerStyle == MarkerStyle.Circle ? SymbolType.Circle : SymbolType.None);
				curve.Line.Width = s.BorderWidth;
				curve.Symbol.Size = s.MarkerSize;
				curve.Symbol.Fill = new Fill(color);
				curve.Symbol.Border.IsVisible = s.MarkerBorderWidth > 0;
				curve.Label.IsVisible = s.ShowInLegend;
			}
			pane.Legend.IsVisible = Legends.Count > 0;
			if (Legends.Count > 0)
			{
				pane.Legend.Position = LegendPos.Bottom;
				pane.Legend.Border.Color = Legends[0].BorderColor;
				foreach (LegendItem item in Legends[0].CustomItems)
					pane.AddCurve(item.Name, new PointPairList(), item.Color, SymbolType.None).Line.Width = 6;
			}
			pane.AxisChange();
		}
	}
}
