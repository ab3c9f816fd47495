/*
 * Stores the top-level settings of a SharpGraph control and serves as the root of its item tree.
 * Setters that take child items attach them with this holder as parent; other settings mark the
 * holder dirty instead. Marking it dirty invalidates the control when it is enabled or in design
 * mode, and in design mode also raises the control's dirty notification. The holder can't be
 * cloned or attached to a parent, and it reports no parent.
 */
using System;
using System.Drawing.Design;

using DataDynamics.SharpGraph.Graphics;

namespace DataDynamics.SharpGraph.Windows
{
	internal class SharpGraphPropertyHolder : IGraphItem,ICloneable
	{
		internal SharpGraph chart;
		private bool m_dirty = true;

		public object Clone()
		{
			throw new NotSupportedException();
		}

		bool IGraphItem.IsAttachable
		{
			get { return false; }
			set {}
		}


		IGraphItem IGraphItem.Parent
		{
			get { return null; }
		}

		void IGraphItem.AttachParent(IGraphItem parent)
		{
			throw new InvalidOperationException("Main chart object can't be attached to parent.");
		}

		bool IGraphItem.IsDirty
		{
			get { return m_dirty; }
			set 
			{
				// While suppressDirty is true, a request to mark the holder dirty is dropped and
				// m_dirty keeps its old value. Clearing the flag still goes through.
				if(value && suppressDirty)
				{
					return;
				}

				if(value)
				{
                    // A redraw happens only if the chart is enabled or in design mode. In design
                    // mode the control is also notified.
                    if(Enabled || InDesignMode)
					{
						chart.Invalidate();

						if(InDesignMode)
						{
							chart.RaiseSetDirty(true);
						}
					}
				}
				
				m_dirty = value;					
			}
		}

		internal bool InDesignMode
		{
			get { return chart.IsDesignMode; }
		}

		/// <summary>
		/// When true, setting IsDirty to true has no effect, so changes made meanwhile cause no
		/// invalidation.
		/// </summary>
		internal bool suppressDirty = false;				

        private BackdropItem m_backdrop; // Backdrop Properties
        private Border m_border;	// Border Properties

        private SeriesCollection m_seriesCollection; // Available series collection
        private ChartAreasCollection m_chartAreasCollection; // Collection of chart areas
        private bool m_gridLayout;
        private UIOptions m_uioptions;
        private DeviceModes m_deviceMode;
        private GridLayout m_gridLayoutEx;
        private LegendsCollection m_legends;
        private TitlesCollection m_titles;
        private ColorPalette m_colorPalette;

        private SharpGraphPropertyHolder()
		{}

		public SharpGraphPropertyHolder(SharpGraph control)
		{
			this.chart = control;
		}

		/// <summary>
		/// A child item gets this holder as parent, and the holder is not marked dirty here. Any
		/// other value, including null, marks the holder dirty and so may redraw the chart.
		/// </summary>
		private void OnNewItemAdded(object newValue)
		{
			if(newValue != null && newValue is IGraphItem)
			{
				((IGraphItem)newValue).AttachParent(this);
			}
			else
			{
				((IGraphItem)this).IsDirty=true;
			}
		}

        /// <summary>
        /// Get/Set Backdrop object
        /// </summary>
        public BackdropItem Backdrop
        {
            get { return m_backdrop; }
            set
            {
                // A null value is replaced by a new default BackdropItem, which is then attached.
                // After the first assignment the getter therefore never returns null.
                BackdropItem tmp = value;
                if(tmp == null) 
                    tmp = new BackdropItem();
                m_backdrop = tmp; 
                OnNewItemAdded(tmp);
            }
        }

        /// <summary>
        /// Get/Set Border object
        /// </summary>
        public Border BorderItem
        {
            get { return m_border; }
            set
            {
                // Follows the Backdrop rule: null becomes a new default Border before it is
                // attached.
                Border tmp = value;
                if(tmp == null)
                    tmp = new Border();
                m_border = tmp;
                OnNewItemAdded(tmp);
          
            }
        }

        /// <summary>
        /// Get/Set grid layout
        /// </summary>
        public GridLayout Layout
        {
            get { return m_gridLayoutEx; }
            set 
            { 
                m_gridLayoutEx = value;

                if(m_gridLayoutEx == null)
                {
                    m_gridLayoutEx = new GridLayout();
                }

                OnNewItemAdded(value);
            }
        }

        /// <summary>
		/// Get/Set Series collection
		/// </summary>
		public SeriesCollection Series
		{
			get { return m_seriesCollection; }
			set 
            {
                // Unlike Backdrop and BorderItem, the collection setters reject null with
                // ArgumentNullException instead of substituting a default.
                if(value == null) 
					throw new ArgumentNullException("Series");

                m_seriesCollection = value;

                OnNewItemAdded(value);
            
            }
		}

        /// <summary>
		/// Get/Set Chart areas
		/// </summary>
		public ChartAreasCollection ChartAreas
		{
			get { return m_chartAreasCollection; }
			set 
			{
				if(value == null) 
					throw new ArgumentNullException("ChartAreas");

				m_chartAreasCollection = value;

				OnNewItemAdded(value);
			}
		}

        /// <summary>
        /// Get/Set Legends
        /// </summary>
        public LegendsCollection Legends
        {
            get { return m_legends; }
            set
            {
                if(value == null) 
                    throw new ArgumentNullException("Legends");

                m_legends = value;

                OnNewItemAdded(value);
            }
        }

        /// <summary>
        /// Get/Set Titles
        /// </summary>
        public TitlesCollection Titles
        {
            get { return m_titles; }
            set
            {
                if(value == null) 
                    throw new ArgumentNullException("Titles");

                m_titles = value;

                OnNewItemAdded(value);
            }
        }
		
		/// <summary>
		/// Get/Set a flag indicating if the chart is enabled.
		/// </summary>
        public bool Enabled
		{
			get { return m_gridLayout; }
			set 
			{ 
				// Only a real change is stored and passed on. A bool is not an IGraphItem, so it
				// always marks the holder dirty. Turning the chart off still sets IsDirty, but
				// because Enabled is then false, nothing is redrawn outside design mode.
				if(m_gridLayout != value)
				{
					m_gridLayout = value;
					OnNewItemAdded(value);
				}
			}
		}

		/// <summary>
		/// Get/Set a flag indicating General UI options.
		/// </summary>
		public UIOptions UserInterface
		{
			get { return m_uioptions; }
			set 
			{ 
				// Assigning an equal value does nothing, so it triggers no redraw.
				if(m_uioptions != value)
				{
					m_uioptions = value;
					OnNewItemAdded(value);
				}
			}
		}

		/// <summary>
		/// Get/Set a flag indicating if Device mode
		/// </summary>
		public DeviceModes DeviceMode
		{
			get { return m_deviceMode; }
			set 
			{
				if(m_deviceMode != value)
				{
					m_deviceMode = value;
					OnNewItemAdded(value);
				}
			}
		}

		/// <summary>
		/// Get/Set color palette
		/// </summary>
		public ColorPalette Palette
		{
			get { return m_colorPalette; }
			set
			{
				// On a change, each series reapplies its style properties before the holder is
				// marked dirty. Series is enumerated directly, so it must be set by then.
				if(m_colorPalette != value)
				{
					m_colorPalette = value;
					
					foreach(Series s in Series)
					{
						s.ApplyStyleProperties();
					}

					OnNewItemAdded(value);
				}
			}
		}		
	}
}
