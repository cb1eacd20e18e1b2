namespace Fentato.AI
{
    /// <summary>
    /// A route search spread over frames: call NewFrame each frame, then FindRoute with the same
    /// start and end until it returns something other than Soon, and GoIdle before a new search.
    /// </summary>
    public interface RouteFinding<T>
    {
        FindRouteState CurrentState { get; }

        int NodeSearchCountThisFrame { get; }

        Navigating<T> Network { get; set; }

        void NewFrame();

        void GoIdle();

        FindRouteState FindRoute(T start, T end, out Route<T> route);

        /// <summary>
        /// As FindRoute, with nodeSearchCount nodes of this frame's budget already spent. A finder
        /// that keeps no budget of its own ignores the count.
        /// </summary>
        FindRouteState FindRoute(T start, T end, int nodeSearchCount, out Route<T> route) => this.FindRoute(start, end, out route);
    }
}
