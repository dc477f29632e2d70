namespace BusinessLogic.BAM.Factories
{
    /// <summary>
    /// Entry point that hands out a new KpiBC for each call; no instance is shared.
    /// </summary>
    public static class KpiFactory
    {
        /// <summary>
        /// Crea items de KPI para despliegue
        /// </summary>
        public static KpiBC Create()
        {
            return new KpiBC();
        }
    }
}
