namespace Melvolin.Lorrera.Reports.Functions
{
    /// <summary>
    /// Clase que contiene las funciones interesantes a los reportes de propiedad y equipo
    /// </summary>
    public class PlantAssetsReportFunctions
    {
        /// <summary>
        /// Menthod called in ReportPage_Load in order to initializate redundant fields for fund, function and section
        /// put first the redundant field than the oringin field to comply with id1 consecutive, and order by with is 
        /// with id2.
        /// Estos son los datos que utilizan en operaciones ThenBy en el reporte de activos fijos
        /// </summary>
        public static void BuildOrderByItems()
        {

        }
    }
}
