/*
 * Implements ICutsPrecollector by ignoring the element and faces and returning whatever Cuts
 * holds, which is empty unless assigned.
 */
using System.Collections.Generic;
using AlroVel.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using AlroVel.GeometryAnalyzer.Models;

namespace AlroVel.GeometryAnalyzer.GeometryParsers.CutParsing.Cuts
{
    public class CutsPrecollectorEmpty : ICutsPrecollector
    {
        public List<CutInfo> CollectPossibleCuts(
            IParsedElement parsedElement,
            List<FaceInfo> allFacesCur)
        {
            // Returns the stored list itself, so a caller's edits carry into later calls.
            return Cuts;
        }

        public List<CutInfo> Cuts { get; set; } = new();
    }
}
