using System.Collections.Generic;

namespace Core.UI.Forms
{
    /// <summary>
    /// Formos nustatymų klasė failo skaitymui arba rašymui
    /// </summary>
    public class FormSettings
    {
        /// <summary>
        /// Formos rekomenduojamas aukštis
        /// </summary>
        public int SizeHeight
        {
            get { return m_sizeHeight; }
            set { m_sizeHeight = value; }
        }
        /// <summary>
        /// Plain storage with no checks: zero or negative values are kept as given and written to
        /// the ini file as text.
        /// </summary>
        private int m_sizeHeight;
        /// <summary>
        /// Formos rekomenduojamas plotis
        /// </summary>
        public int SizeWidth
        {
            get { return m_sizeWidth; }
            set { m_sizeWidth = value; }
        }
        private int m_sizeWidth;
        /// <summary>
        /// Formos lokacijos įstatymo taškas Y ašyje }
        /// </summary>
        public int LocationY
        {
            get { return m_locationY; }
            set { m_locationY = value; }
        }
        private int m_locationY;
        /// <summary>
        /// Formos lokacijos įstatymo taškas X ašyje }
        /// </summary>
        public int LocationX
        {
            get { return m_locationX; }
            set { m_locationX = value; }
        }
        private int m_locationX;
        /// <summary>
        /// Formos maksimizavimo nustatymas
        /// </summary>
        public bool Maximized
        {
            // Written as True or False and read back with Convert.ToBoolean.
            get { return m_maximized; }
            set { m_maximized = value; }
        }
        private bool m_maximized;
        /// <summary>
        /// Informacija apie visus gridus priklausančius formai sąrašine dictionary kolekcija, 
        /// key - gridobjecttype (grido tipo objektas - iš jo name gaunant grido vardą)
        /// value - sąrašas stulpelių, kai kur int jis reiškia grido aukštį)
        /// </summary>
        public Dictionary<string, List<int>> Grids
        {
            get { return m_grids; }
            set { m_grids = value; }
        }
        /// <summary>
        /// Starts empty so LoadSettings can add grids directly. List order is the saved order,
        /// written under keys 0, 1, 2 in the grid's section.
        /// </summary>
        private Dictionary<string, List<int>> m_grids = new Dictionary<string, List<int>>();
    }
}
