/*
 * Maps a parsed element and its face list, allFacesCur, to a list of CutInfo.
 */
using System.Collections.Generic;
using AlroVel.GeometryAnalyzer.Models;

namespace AlroVel.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces
{
    public interface ICutsPrecollector
    {
        List<CutInfo> CollectPossibleCuts(IParsedElement parsedElement, List<FaceInfo> allFacesCur);
    }
}
