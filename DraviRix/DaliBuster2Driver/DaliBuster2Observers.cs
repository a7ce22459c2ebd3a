/*
 * Declares the contracts between a capture source and its viewers. IObserver registers and
 * unregisters a viewer for six kinds of data, with one Register/UnRegister pair per observer
 * interface. Each observer interface receives whole arrays through Notify and one chosen item
 * through its Select method. IViewPortController works in the other direction: a viewer uses it to
 * move the time or frame window, pick items and add or remove markers.
 */
using System;
using System.Collections.Generic;

namespace DraviRix.DaliBuster2Driver
{
    public interface IObserver
    {
        void Register(IDaliBitscopeObserver observer);
        void UnRegister(IDaliBitscopeObserver observer);
        void Register(IDaliFramescopeObserver observer);
        void UnRegister(IDaliFramescopeObserver observer);
        void Register(IDaliLogObserver observer);
        void UnRegister(IDaliLogObserver observer);
        void Register(IMarkerObserver observer);
        void UnRegister(IMarkerObserver observer);
        void Register(IADCObserver observer);
        void UnRegister(IADCObserver observer);
        void Register(IAWGObserver observer);
        void UnRegister(IAWGObserver observer);
    }

    /// <summary>
    /// SetViewPort picks the window either by a timestamp range or by a first frame Id plus a frame
    /// count. Because FrameIdStart is passed by ref, the implementation can write an adjusted start
    /// back to the caller.
    /// </summary>
    public interface IViewPortController
    {
        void SetViewPort(ulong startTimestamp, ulong stopTimestamp);
        void SetViewPort(ref ulong FrameIdStart, ulong NumberOfFrames);
        void SelectFrame(DaliFrame frame);
        void SelectLog(DaliBuster2Log logEntry);
        void SelectMarker(Marker selectedMarker);
        void SelectEdge(DaliBuster2Edge selectedEdge);

        bool AddMarker(Marker marker);
        bool DeleteMarker(Marker marker);
        void Invalidate();

    }

    public interface IDaliBitscopeObserver
    {

        void Notify(DaliBuster2Edge[] edges);
        void SelectEdge(DaliBuster2Edge SelectedEdge);

    }

    public interface IDaliFramescopeObserver
    {
        void Notify(DaliFrame[] frames);
        void SelectFrame(DaliFrame SelectedFrame);
    }

    public interface IDaliLogObserver
    {
        void Notify(DaliBuster2Log[] logs);
        void SelectLog(DaliBuster2Log SelectedLogEntry);
    }

    public interface IMarkerObserver
    {
        void Notify(Marker[] markers);
        void SelectMarker(Marker selectedMarker);
    }


    public interface IADCObserver
    {
        void Notify(ADCSamples [] markers);
        void SelectMarker(ADCSamples selectedMarker);
    }
    public interface IAWGObserver
    {
        void Notify(AWGSamples[] markers);
        /// <summary>
        /// Samples can arrive as an array or as a List, so an implementer has to handle both Notify
        /// overloads.
        /// </summary>
        void Notify(List<AWGSamples> samples);
        void SelectMarker(AWGSamples selectedMarker);
    }

}
