/*
 * A settings panel that turns the user's choices into typed values for the plug-in. The
 * constructor fills each list with localized captions in enum order, and the read-only properties
 * map list positions back to enum values. The film list depends on the chosen rendition, and
 * FillFilms rebuilds it whenever the rendition changes. While the panel changes its own controls
 * it sets m_Updating, which keeps OnSettingsChanged silent. So SettingsChanged fires only for user
 * edits, and a rendition change fires it once, after the film list is rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace FilmPackPlugin
{
    /// <summary>
    /// The FilmPack settings panel, the UserControl the host shows in the plug-in's settings
    /// window: one control for each value forwarded to the engine by SetParameters.
    /// </summary>
    internal partial class FilmPackPanel : UserControl
    {
        #region -- FIELDS --

        /// <summary>
        /// The toning list's values, in the list's order (SpecialMode has no value 2).
        /// </summary>
        private static readonly SpecialMode[] m_Tonings = new SpecialMode[] {
            SpecialMode.BWS_None, SpecialMode.BWS_BlackAndWhite, SpecialMode.BWS_ToningSepia, SpecialMode.BWS_ToningIron,
            SpecialMode.BWS_ToningGold, SpecialMode.BWS_ToningSelenium, SpecialMode.BWS_ToningSepiaTerra, SpecialMode.BWS_ToningSepiaGold };

        /// <summary>
        /// True while the panel fills or sets its own controls, so that no change is reported.
        /// </summary>
        private bool m_Updating = true;

        #endregion

        /// <summary>
        /// Raised when the user changes a setting.
        /// </summary>
        public event EventHandler SettingsChanged;

        #region -- CONSTRUCTORS --

        public FilmPackPanel()
        {
            // The designer creates the controls here, so every line below needs it to run first.
            InitializeComponent();

            this.checkBoxActivated.Text = Properties.Resources.FPName;
            this.groupBoxParameters.Text = Properties.Resources.Parameters;
            // Each caption is looked up by the enum member's name, and items go in the order
            // Enum.GetValues returns them; the index casts in the properties rely on that order.
            foreach (ColorRenditionType l_Rendition in Enum.GetValues(typeof(ColorRenditionType)))
                this.comboBoxRendition.Items.Add(Properties.Resources.ResourceManager.GetString(l_Rendition.ToString()));
            foreach (ContrastMode l_Mode in Enum.GetValues(typeof(ContrastMode)))
                this.comboBoxContrast.Items.Add(Properties.Resources.ResourceManager.GetString(l_Mode.ToString()));
            foreach (SaturationMode l_Mode in Enum.GetValues(typeof(SaturationMode)))
                this.comboBoxSaturation.Items.Add(Properties.Resources.ResourceManager.GetString(l_Mode.ToString()));
            // These eight captions must stay in the same order as m_Tonings, since Toning reads
            // the array at the selected index.
            this.comboBoxToning.Items.AddRange(new object[] {
                Properties.Resources.Original, Properties.Resources.BlackAndWhite, Properties.Resources.ToningSepia,
                Properties.Resources.ToningFerricSulfate, Properties.Resources.ToningGold, Properties.Resources.ToningSelenium,
                Properties.Resources.ToningSepiaTerra, Properties.Resources.ToningSepiaGold });
            foreach (FilmFormat l_Format in Enum.GetValues(typeof(FilmFormat)))
                this.comboBoxGrainFormat.Items.Add(Properties.Resources.ResourceManager.GetString(l_Format.ToString()));

            // The no-grain entry is added first, so it keeps index 0 whatever the sort below does;
            // the constructor selects it as the default.
            this.comboBoxGrainFilm.Items.Add(new Film(FilmType.RenderingNoGrain));
            List<Film> l_GrainFilms = new List<Film>();
            l_GrainFilms.AddRange(GetFilms(ColorRenditionType.ColorPositiveFilm));
            l_GrainFilms.AddRange(GetFilms(ColorRenditionType.ColorNegativeFilm));
            l_GrainFilms.AddRange(GetFilms(ColorRenditionType.BlackAndWhiteFilm));
            l_GrainFilms.AddRange(GetFilms(ColorRenditionType.CrossProcessed));
            // Each GetFilms list is already sorted, but the four lists are concatenated, so the
            // whole list is sorted again to interleave them.
            l_GrainFilms.Sort(Film.CompareFilms);
            this.comboBoxGrainFilm.Items.AddRange(l_GrainFilms.ToArray());

            // FillFilms reads Rendition, so the rendition must be selected before the film list is
            // filled.
            this.comboBoxRendition.SelectedIndex = 0;
            FillFilms();
            this.comboBoxContrast.SelectedIndex = 0;
            this.comboBoxSaturation.SelectedIndex = 0;
            this.comboBoxToning.SelectedIndex = 0;
            this.comboBoxGrainFilm.SelectedIndex = 0;
            this.comboBoxGrainFormat.SelectedIndex = 0;
            // Only from here on do control changes reach SettingsChanged.
            m_Updating = false;
        }

        #endregion

        #region -- PROPERTIES --

        public bool Activated
        {
            get { return this.checkBoxActivated.Checked; }
        }

        public ColorRenditionType Rendition
        {
            // The index becomes the enum value directly. This holds only while the enum's values
            // run 0, 1, 2 and so on, in the order the constructor listed them; the same goes for
            // Contrast, Saturation and GrainFormat.
            get { return (ColorRenditionType)this.comboBoxRendition.SelectedIndex; }
        }

        public FilmType FilmProfile
        {
            get { return ((Film)this.comboBoxFilm.SelectedItem).FilmType; }
        }

        public ContrastMode Contrast
        {
            get { return (ContrastMode)this.comboBoxContrast.SelectedIndex; }
        }

        public SaturationMode Saturation
        {
            get { return (SaturationMode)this.comboBoxSaturation.SelectedIndex; }
        }

        public SpecialMode Toning
        {
            get { return m_Tonings[this.comboBoxToning.SelectedIndex]; }
        }

        public FilmType GrainFilm
        {
            get { return ((Film)this.comboBoxGrainFilm.SelectedItem).FilmType; }
        }

        public int GrainIntensity
        {
            get { return this.trackBarGrainIntensity.Value; }
        }

        public FilmFormat GrainFormat
        {
            get { return (FilmFormat)this.comboBoxGrainFormat.SelectedIndex; }
        }

        /// <summary>
        /// The grain size in pixels; the user sets it only in the custom format.
        /// </summary>
        public int GrainSize
        {
            // The decimal value is truncated to int.
            get { return (int)this.numericUpDownGrainSize.Value; }
            set
            {
                // The previous flag is restored rather than cleared, so a call made while the
                // panel is already updating leaves it updating. Because the value is set under the
                // flag, the change it triggers is not reported as a user edit.
                bool l_Updating = m_Updating;
                m_Updating = true;
                // The value is clamped to the control's range; with a range of 1 to 10, for
                // example, 14 becomes 10 and -3 becomes 1.
                this.numericUpDownGrainSize.Value = Math.Max(this.numericUpDownGrainSize.Minimum, Math.Min(this.numericUpDownGrainSize.Maximum, value));
                m_Updating = l_Updating;
            }
        }

        #endregion

        #region -- METHODS --

        /// <summary>
        /// The films of a colour rendition: the FilmType values of its range (First &lt;= value
        /// &lt; Last) but the generic looks, ordered by name.
        /// </summary>
        private static List<Film> GetFilms(ColorRenditionType pRendition)
        {
            FilmType l_First;
            FilmType l_Last;
            // Each rendition has its own span of FilmType values, bounded by First and Last
            // markers.
            switch (pRendition)
            {
                case ColorRenditionType.ColorPositiveFilm:
                    l_First = FilmType.RenderingColorPositiveFilmFirst;
                    l_Last = FilmType.RenderingColorPositiveFilmLast;
                    break;
                case ColorRenditionType.ColorNegativeFilm:
                    l_First = FilmType.RenderingColorNegativeFilmTypeFirst;
                    l_Last = FilmType.RenderingColorNegativeFilmTypeLast;
                    break;
                case ColorRenditionType.BlackAndWhiteFilm:
                    l_First = FilmType.RenderingBlackAndWhiteFilmTypeFirst;
                    l_Last = FilmType.RenderingBlackAndWhiteFilmTypeLast;
                    break;
                case ColorRenditionType.CrossProcessed:
                    l_First = FilmType.RenderingCrossProcessedFilmTypeFirst;
                    l_Last = FilmType.RenderingCrossProcessedFilmTypeLast;
                    break;
                // Any other rendition falls back to the original-rendering span.
                default:
                    l_First = FilmType.RenderingOriginal;
                    l_Last = FilmType.RenderingOriginalLast;
                    break;
            }
            List<Film> l_Films = new List<Film>();
            // Last is excluded: a span with First 10 and Last 14 would try 10, 11, 12 and 13.
            for (int l_Value = (int)l_First; l_Value < (int)l_Last; l_Value++)
            {
                Film l_Film = new Film((FilmType)l_Value);
                if (l_Film.IsGeneric() == false)
                    l_Films.Add(l_Film);
            }
            l_Films.Sort(Film.CompareFilms);
            return l_Films;
        }

        private void FillFilms()
        {
            // This is called only while m_Updating is set, so clearing and reselecting the film
            // list is not reported as a change of its own.
            this.comboBoxFilm.Items.Clear();
            this.comboBoxFilm.Items.AddRange(GetFilms(Rendition).ToArray());
            this.comboBoxFilm.SelectedIndex = 0;
        }

        private void OnSettingsChanged()
        {
            // Nothing is reported while the panel is updating itself or when no handler is
            // attached.
            if (m_Updating == false && SettingsChanged != null)
                SettingsChanged(this, EventArgs.Empty);
        }

        #endregion

        #region -- EVENT HANDLERS --

        private void comboBoxRendition_SelectedIndexChanged(object sender, EventArgs e)
        {
            // While the constructor sets the first rendition, it calls FillFilms itself, so the
            // handler does nothing then.
            if (m_Updating == true)
                return;
            // The flag is set around FillFilms so the film list's own selection change stays
            // silent. The single report comes after the list is rebuilt, so a listener reading
            // FilmProfile gets a film of the new rendition.
            m_Updating = true;
            FillFilms();
            m_Updating = false;
            OnSettingsChanged();
        }

        private void comboBoxGrainFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This runs even while m_Updating is set, so the size box's enabled state follows
            // every format change, including the panel's own. Only the custom format lets the user
            // type a size.
            this.numericUpDownGrainSize.Enabled = (GrainFormat == FilmFormat.CustomFormat);
            OnSettingsChanged();
        }

        /// <summary>
        /// Shared handler for the remaining controls; it only forwards to OnSettingsChanged, which
        /// applies the m_Updating check.
        /// </summary>
        private void Setting_Changed(object sender, EventArgs e)
        {
            OnSettingsChanged();
        }

        #endregion
    }
}
