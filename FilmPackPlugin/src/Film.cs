/*
 * Models a film choice as a FilmType paired with a display name; the typed constructor fills the
 * name from the project resources. CompareFilms and CompareFilmsByType order films by name or by
 * enum value, and IsGeneric flags five rendering types as generic.
 */
using System;
using System.Text;

namespace FilmPackPlugin
{
    public class Film
    {
        #region -- CONSTRUCTORS --

        public Film()
        { }

        public Film(FilmType theType)
        {
            this.filmType = theType;
            // The resource key is the enum member's name, so RenderingAstia looks up
            // "RenderingAstia"; a missing key leaves the name null.
            this.filmName = Properties.Resources.ResourceManager.GetString(Enum.GetName(typeof(FilmType), theType));
        }

        #endregion

        #region -- PROPERTIES --

        /// <summary>
        /// This default holds when the parameterless constructor is used.
        /// </summary>
        private FilmType filmType = FilmType.RenderingOriginal;
        public FilmType FilmType
        {
            get { return filmType; }
            set { filmType = value; }
        }

        private string filmName;
        public string FilmName
        {
            get { return this.filmName; }
            set { this.filmName = value; }
        }

        /// <summary>
        /// Compare Films by name
        /// </summary>
        public static int CompareFilms(Film f1, Film f2)
        {
            // This is a culture-sensitive string comparison, and it needs f1.FilmName to be
            // non-null.
            return f1.FilmName.CompareTo(f2.FilmName);
        }

        /// <summary>
        /// Compare Films by FilmType
        /// </summary>
        public static int CompareFilmsByType(Film f1, Film f2)
        {
            // Films are ordered by the underlying numeric enum value.
            return f1.FilmType.CompareTo(f2.FilmType);
        }

        #endregion
        internal bool IsGeneric()
        {
            bool result = false;
            // Every type not listed, including RenderingOriginal, falls to default and returns
            // false.
            switch (this.filmType)
            {
                case FilmType.RenderingEkta100VS:
                case FilmType.RenderingKod64:
                case FilmType.RenderingAstia:
                case FilmType.RenderingProvia:
                case FilmType.RenderingVelvia:
                    result = true;
                    break;
                default:
                    break;
            }
            return result;
        }
    }
}
