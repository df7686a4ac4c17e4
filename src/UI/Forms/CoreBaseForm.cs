/*
 * Base form that remembers window layout under FormUniqueCode, which a subclass must set in its
 * constructor. The Shown, Closing and Closed handlers read it only after construction. On Shown,
 * the design-time layout is captured and handed to FormSettingsCollector together with the grid
 * names. Stored settings are then applied. On Closing the current layout is captured, and Closed
 * saves it. Only DataGridViews placed directly on the form, or directly on a TabPage of a
 * TabControl on the form, are covered.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Core.Tools;

namespace Core.UI.Forms
{
    public class CoreBaseForm : Form
    {
        #region Properties

        private string m_formUniqueCode;

        public string FormUniqueCode
        {
            get { return m_formUniqueCode; }
            set { m_formUniqueCode = value; }
        }

        #endregion

        public CoreBaseForm()
        {
            if (StaticData.IconsCache.FormIcon != null) Icon = StaticData.IconsCache.FormIcon;

            // KeyPreview lets the form see Escape even when a child control has focus.
            KeyPreview = true;

            KeyUp += (sender, e) =>
            {
                if (e.KeyCode == Keys.Escape)
                {
                    Close();
                }
            };

            // The layout captured here is taken before any stored settings are applied. It is
            // passed to DefaultFormSettings first, LoadSettings runs next, and only after both is
            // GetFormSettings read.
            Shown += delegate
            {
                var settings = new FormSettings();
                settings.LocationY = Location.Y;
                settings.LocationX = Location.X;
                settings.SizeHeight = Size.Height;
                settings.SizeWidth = Size.Width;

                var tableNames = new List<string>();

	            foreach (Control control in Controls)
	            {
		            if (control is DataGridView)
		            {
			            var grid = control as DataGridView;
			            var name = grid.Name;
			            tableNames.Add(name);

			            var widths = new List<int>();
			            foreach (DataGridViewColumn col in grid.Columns)
			            {
				            widths.Add(col.Width);
			            }

			            settings.Grids.Add(name, widths);
		            }

                    else if (control is TabControl)
		            {
			            foreach (Control ctr in control.Controls)
			            {
				            if (ctr is TabPage)
				            {
					            foreach (Control xControl in ctr.Controls)
					            {
						            if (xControl is DataGridView)
						            {
							            var grid = xControl as DataGridView;
							            var name = grid.Name;
							            tableNames.Add(name);

							            var widths = new List<int>();
							            foreach (DataGridViewColumn col in grid.Columns)
							            {
								            widths.Add(col.Width);
							            }

							            settings.Grids.Add(name, widths);
						            }
					            }
				            }
			            }
		            }
	            }

	            FormSettingsCollector.DefaultFormSettings(m_formUniqueCode, settings);
                FormSettingsCollector.LoadSettings(m_formUniqueCode, tableNames);

                var setts = FormSettingsCollector.GetFormSettings(m_formUniqueCode);
                // With no settings for this code, the design-time layout is kept.
                if (setts == null) return;

                var width = SystemInformation.VirtualScreen.Width;
                var height = SystemInformation.VirtualScreen.Height;
                // A stored position is used only if both coordinates are strictly positive and
                // below the virtual screen's width and height. Example: X = 1200 on a 1024-wide
                // screen, or X = 0, falls back to DesktopLocation.
                if (setts.LocationX <= 0 || setts.LocationX >= width || setts.LocationY <= 0 || setts.LocationY >= height) Location = DesktopLocation;
                else Location = new Point(setts.LocationX, setts.LocationY);
                Size = new Size(setts.SizeWidth, setts.SizeHeight);

                if (setts.Maximized) WindowState = FormWindowState.Maximized;
                else WindowState = FormWindowState.Normal;

                foreach (Control control in Controls)
                {
                    if (control is DataGridView)
                    {
                        var grid = control as DataGridView;
                        var name = grid.Name;

                        List<int> widths = null;
                        setts.Grids.TryGetValue(name, out widths);

                        if (widths != null)
                        {
                            // Widths are applied to as many columns as both lists share: 5 columns
                            // with 3 stored widths sets only the first 3.
                            for (var i = 0; i < grid.Columns.Count && i < widths.Count; i++)
                            {
                                grid.Columns[i].Width = widths[i];
                            }
                        }
                    }

                    else if (control is TabControl)
                    {
                        var c = control as TabControl;

                        foreach (Control ctrs in c.Controls)
                        {
                            if (ctrs is TabPage)
                            {
                                foreach (Control ct in ctrs.Controls)
                                {
                                    if (ct is DataGridView)
                                    {
                                        var grid = ct as DataGridView;
                                        var name = grid.Name;

                                        List<int> widths = null;
                                        setts.Grids.TryGetValue(name, out widths);

                                        if (widths != null)
                                        {
                                            for (var i = 0; i < grid.Columns.Count && i < widths.Count; i++)
                                            {
                                                grid.Columns[i].Width = widths[i];
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            };

            Closing += delegate
            {
                var settings = new FormSettings();
                settings.LocationY = Location.Y;
                settings.LocationX = Location.X;
                settings.SizeHeight = Size.Height;
                settings.SizeWidth = Size.Width;

                // While maximized, Location and Size give the maximized bounds. So the defaults
                // for this code are stored instead, with the Maximized flag restoring full screen.
                if (WindowState == FormWindowState.Maximized)
                {
                    settings.Maximized = true;
                    var defSets = FormSettingsCollector.GetDefaultFormSettings(m_formUniqueCode);
                    if (defSets != null)
                    {
                        settings.LocationY = defSets.LocationY;
                        settings.LocationX = defSets.LocationX;
                        settings.SizeHeight = defSets.SizeHeight;
                        settings.SizeWidth = defSets.SizeWidth;
                    }
                }

                foreach (Control control in Controls)
                {
                    if (control is DataGridView)
                    {
                        var grid = control as DataGridView;
                        var name = grid.Name;

                        var widths = new List<int>();
                        foreach (DataGridViewColumn col in grid.Columns)
                        {
                            widths.Add(col.Width);
                        }

                        settings.Grids.Add(name, widths);
                    }

                    else if (control is TabControl)
	                {
		                foreach (Control ctr in control.Controls)
		                {
			                if (ctr is TabPage)
			                {
				                foreach (Control xControl in ctr.Controls)
				                {
					                if (xControl is DataGridView)
					                {
						                var grid = xControl as DataGridView;
						                var name = grid.Name;

						                var widths = new List<int>();
						                foreach (DataGridViewColumn col in grid.Columns)
						                {
							                widths.Add(col.Width);
						                }

						                settings.Grids.Add(name, widths);
					                }
				                }
			                }
		                }
	                }
                }

                FormSettingsCollector.UserFormSettings(m_formUniqueCode, settings);
            };

            // Saving runs after Closing has stored the final layout with UserFormSettings.
            Closed += delegate
            {
                FormSettingsCollector.SaveSettings(m_formUniqueCode);
            };
        }
    }
}
