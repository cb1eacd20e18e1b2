/*
 * Ranks the four cardinal directions (0 north, 1 east, 2 south, 3 west, per the scan comments) for
 * every cell of a row-major height grid, so callers know where fluid should go first. The
 * constructor computes all cells row by row with CalculateDirections, and ForSpace only reads the
 * stored result. Ties are broken using the ranking of the previously computed cell, held in
 * lastDirections, so results depend on that row-major call order.
 */
using Fentato.Dwergheim.Models;
using System;
using System.Collections.Generic;

namespace Fentato.Dwergheim.Fluids
{
    internal class FlowDirector
    {
        private readonly Size size;
        private FlowDirections[] flowDirections;
        /// <summary>
        /// Tie-break order for the very first cell; after that it holds the ranking of the cell
        /// computed just before.
        /// </summary>
        private FlowDirections lastDirections = new FlowDirections(0, 1, 2, 3);

        internal FlowDirector(Size size, byte[] heightMap)
        {
            this.size = size;

            // One entry per cell; heightMap must hold at least Width * Height bytes in the same x
            // + y * Width layout.
            flowDirections = new FlowDirections[size.Width * size.Height];

            for (int y = 0; y < size.Height; ++y)
            {
                for (int x = 0; x < size.Width; ++x)
                {
                    int mappedSpace = x + (y * size.Width);
                    flowDirections[mappedSpace] = CalculateDirections(x, y, heightMap);
                }
            }
        }

        /// <summary>
        /// Expects x in [0, Width) and y in [0, Height), matching the constructor's layout.
        /// </summary>
        internal FlowDirections ForSpace(int x, int y)
        {
            return flowDirections[x + (y * size.Width)];
        }

        private FlowDirections CalculateDirections(int x, int y, byte[] heightMap)
        {
            FlowDirections directions = new FlowDirections();

            byte currentHeight = heightMap[x + (y * size.Width)];

            //Scan towards North.
            DirectionInfo directionN = new DirectionInfo { Cardinal = 0, IsGoingDown = true };
            // Each scan counts equal-height cells in Distance and stops at the first higher or
            // lower cell. Example: at height 5 with north cells 5 then 3, Distance ends at 1 with
            // IsGoingDown true. If the grid edge is reached with no change, IsGoingDown keeps its
            // initial true, so a cell on the north edge reports downhill at distance 0.
            for (int yShift = y - 1; yShift >= 0; yShift--)
            {
                byte withHeight = heightMap[x + (yShift * size.Width)];
                if (withHeight < currentHeight)
                {
                    directionN.IsGoingDown = true;
                    break;
                }

                else if (withHeight > currentHeight)
                {
                    directionN.IsGoingDown = false;
                    break;
                }

                directionN.Distance++;
            }

            //Scan towards South.
            DirectionInfo directionS = new DirectionInfo { Cardinal = 2, IsGoingDown = true };
            for (int yShift = y + 1; yShift < size.Height; yShift++)
            {
                byte withHeight = heightMap[x + (yShift * size.Width)];
                if (withHeight < currentHeight)
                {
                    directionS.IsGoingDown = true;
                    break;
                }

                else if (withHeight > currentHeight)
                {
                    directionS.IsGoingDown = false;
                    break;
                }

                directionS.Distance++;
            }

            //Scan towards West.
            DirectionInfo directionW = new DirectionInfo { Cardinal = 3, IsGoingDown = true };
            for (int xShift = x - 1; xShift >= 0; xShift--)
            {
                byte withHeight = heightMap[xShift + (y * size.Width)];
                if (withHeight < currentHeight)
                {
                    directionW.IsGoingDown = true;
                    break;
                }

                else if (withHeight > currentHeight)
                {
                    directionW.IsGoingDown = false;
                    break;
                }

                directionW.Distance++;
            }

            //Scan towards East.
            DirectionInfo directionE = new DirectionInfo { Cardinal = 1, IsGoingDown = true };
            for (int xShift = x + 1; xShift < size.Width; xShift++)
            {
                byte withHeight = heightMap[xShift + (y * size.Width)];
                if (withHeight < currentHeight)
                {
                    directionE.IsGoingDown = true;
                    break;
                }

                else if (withHeight > currentHeight)
                {
                    directionE.IsGoingDown = false;
                    break;
                }

                directionE.Distance++;
            }

            List<DirectionInfo> directionInfos = new List<DirectionInfo>
            {
                directionN,
                directionE,
                directionS,
                directionW,
            };

            // Downhill directions come before uphill ones, downhill by ascending Distance and
            // uphill by descending Distance (the -1 factor). Example: N down 1, E up 0, S down 1,
            // W up 2 sorts as N and S (in lastDirections order), then W, then E.
            directionInfos.Sort
            (
                delegate (DirectionInfo a, DirectionInfo b)
                {
                    if (a.IsGoingDown == b.IsGoingDown)
                    {
                        int byDistance = a.Distance.CompareTo(b.Distance) * (a.IsGoingDown ? 1 : -1);

                        if (byDistance == 0)
                        {
                            // With equal slope and distance, a tie resolves the same way it did
                            // for the cell computed just before.
                            int indexA = lastDirections.IndexOf(a.Cardinal);
                            int indexB = lastDirections.IndexOf(b.Cardinal);
                            return indexA.CompareTo(indexB);
                        }

                        return byDistance;
                    }

                    // Puts true before false: with a downhill and b uphill this returns -1.
                    return b.IsGoingDown.CompareTo(a.IsGoingDown);
                }
            );

            directions = new FlowDirections(directionInfos[0].Cardinal, directionInfos[1].Cardinal, directionInfos[2].Cardinal, directionInfos[3].Cardinal);
            // Becomes the tie-break reference for the next call.
            lastDirections = directions;

            return directions;
        }

        /// <summary>
        /// Scan result for one direction: the cardinal, the count of equal-height cells before the
        /// first height change, and whether that change is lower or the edge was reached.
        /// </summary>
        private struct DirectionInfo
        {
            public byte Cardinal;
            public int Distance;
            public bool IsGoingDown;

            public DirectionInfo(byte cardinal, int distance, bool isGoingDown)
            {
                Cardinal = cardinal;
                Distance = distance;
                IsGoingDown = isGoingDown;
            }
        }
    }
}
