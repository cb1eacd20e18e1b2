/*
 * Integer job priority levels run from NoJob (0) to Maximum (180); Combat, Survival and Player
 * rank just above Urgent, each one higher than the last.
 */
namespace Fentato.Dwergheim.Simulation.Jobs
{
    static class JobPriorities
    {
        internal const int NoJob = 0;

        internal const int Lowest = 1;
        internal const int Default = 50;

        internal const int Urgent = 175;

        internal const int Combat = 176;
        internal const int Survival = 177;
        internal const int Player = 178;


        internal const int Maximum = 180;
    }
}
