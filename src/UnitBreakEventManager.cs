/*
 * Declares a manager class with only an empty constructor and no state.
 */
using ValteRio;
using ValteRio.Math;
internal class UnitBreakEventManager {
    public UnitBreakEventManager() {
    }
}
