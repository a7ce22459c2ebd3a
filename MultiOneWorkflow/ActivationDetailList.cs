/*
 * Holds a raw IntPtr to detail entries together with their count.
 */
using System;

internal struct ActivationDetailList
{
    public IntPtr Details;

    public int NumberOfDetails;
}
