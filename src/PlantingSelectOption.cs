namespace DraviLix
{
    /// <summary>
    /// How the plants to change are chosen, as stored in the settings (0, 1 and 2, as
    /// GrowthSimulationForm maps its radio buttons).
    /// </summary>
    public enum PlantingSelectOption : int
    {
        SelectionSetOption = 0,
        WindowSelectOption = 1,
        AllInstancesOption = 2
    }
}
