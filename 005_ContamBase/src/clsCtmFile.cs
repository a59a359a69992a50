/*
 * Writes species concentration series to a tab-separated .ctm text file. After the header and the
 * species names, CtmFileSave runs three steps in a fixed order. BuildDatapointList gathers every
 * needed date and time: the start and end of each day, plus every species point.
 * AddNeededDatapointsToSpecies then gives each species a value at each of those times.
 * FillDatapointList turns the now complete species lists into one row per time, with one column
 * per species. The species lists keep the added points after saving.
 */
using System;
using System.IO;
using ContamBase.nsDate;
using ContamBase.nsExtensionMethods;
using ContamBase.nsElements;
using ContamBase.nsTime;

namespace ContamBase;

public class clsCtmFile
{
    private const string ctmversion = "2.0";
    public string description;
    public short startDate;
    public short endDate;
    public clsCtmFileDataPointList datapoints;
    public SortedElementList<ElementName, clsCtmFileSpecies> species;

    public clsCtmFile()
    {
        species = new SortedElementList<ElementName, clsCtmFileSpecies>();
    }

    /// <summary>
    /// Returns true without writing when the extension is not exactly ".ctm", since the compare is
    /// case-sensitive; it returns false once the file is written, and the stream is disposed even
    /// if writing throws.
    /// </summary>
    public bool CtmFileSave(string ctmFileName)
    {
        if (Path.GetExtension(ctmFileName) != ".ctm")
            return true;

        var ctmstr = string.Empty;

        var sw = FileIO.GetOutputStream(ctmFileName, false);
        try
        {
            sw.WriteLine("SpeciesFile ContamW 2.0");

            sw.WriteLine(description);

            sw.WriteLine(DateUtilities.IntDateXToStringDateX(startDate) + " !start-of-file date");

            sw.WriteLine(DateUtilities.IntDateXToStringDateX(endDate) + " !end-of-file date");

            sw.WriteLine($"{species.Count} !number of species");
            for (var i = 0; i < species.Count; i++)
            {
                var ctmSpecies = species.Values[i];
                sw.WriteLine($"{ctmSpecies.spcs.Name}");
                // The header columns follow the species list order, which is the same index s used
                // for each row's concs slot.
                ctmstr = $"{ctmstr}{ctmSpecies.spcs.Name}\t";
            }

            sw.WriteLine($"!Date\tTime\t{ctmstr}");

            // The order matters: filling assumes that every species already holds a point at every
            // merged time, and the step before provides this.
            BuildDatapointList();
            AddNeededDatapointsToSpecies();
            FillDatapointList();

            for (var i = 0; i < datapoints.NumberOfDataPoints; i++)
            {
                var dpt = datapoints.GetDataPointByIndex(i);
                sw.Write($"{DateUtilities.IntDateXToStringDateX(dpt.date)}\t{TimeUtilities.IntTimeToStringTime(dpt.time)}\t");
                for (var j = 0; j < dpt.concs!.GetLength(0); j++)
                    sw.Write($"{dpt.concs[j].ToIG6String()}\t");

                sw.WriteLine();
            }
        }
        finally
        {
            sw?.Dispose();
        }

        return false;
    }

    /// <summary>
    /// Replaces the list built earlier with new rows keyed by date and time, putting species s's
    /// value into column s; a row created here starts with zeros that later species overwrite.
    /// </summary>
    private void FillDatapointList()
    {
        datapoints = new clsCtmFileDataPointList();
        for (var s = 0; s < species.Count; s++)
        {
            var spcs = species.Values[s];
            for (var i = 0; i < spcs.datapoints!.NumberOfDataPoints; i++)
            {
                var spcs_dpt = spcs.datapoints.GetDataPointByIndex(i);
                clsCtmFileDataPoint ctm_dpt;
                var j = datapoints.IndexOfDataPoint(spcs_dpt);
                if (j == -1)
                {
                    ctm_dpt = new clsCtmFileDataPoint(species.Count);
                    ctm_dpt.date = spcs_dpt.date;
                    ctm_dpt.time = spcs_dpt.time;
                    datapoints.AddDataPoint(ctm_dpt);
                }
                else
                    ctm_dpt = datapoints.GetDataPointByIndex(j);

                ctm_dpt.concs![s] = spcs_dpt.conc;
            }
        }
    }

    private void BuildDatapointList()
    {
        datapoints = new clsCtmFileDataPointList();
        int endDateH;
        // An end day before the start day is taken as wrapping past the year end, so start 360 and
        // end 5 make the loop run from day 360 to day 370.
        if (endDate < startDate)
            endDateH = endDate + 365;
        else
            endDateH = endDate;

        //insert the midnight datapoints of every day in the range
        for (var day = startDate; day <= endDateH; day++)
        {
            // Time 86400 on day d and time 0 on day d+1 have different keys, so both become
            // separate output rows.
            var midnite = new clsCtmFileDataPoint(species.Count){date = day, time = 0};
            datapoints.AddDataPoint(midnite);
            midnite = new clsCtmFileDataPoint(species.Count){date = day, time = 24 * 60 * 60};
            datapoints.AddDataPoint(midnite);
        }

        for (var s = 0; s < species.Count; s++)
        {
            var spcs = species.Values[s]!;
            for (var i = 0; i < spcs.datapoints!.NumberOfDataPoints; i++)
            {
                var dpt = spcs.datapoints.GetDataPointByIndex(i)!;
                var dptIndex = datapoints.IndexOfDataPoint(dpt);
                if (dptIndex == -1)
                {
                    var ctm_dpt = new clsCtmFileDataPoint(species.Count){date = dpt.date, time = dpt.time};
                    datapoints.AddDataPoint(ctm_dpt);
                }
            }
        }
    }

    /// <summary>
    /// For each merged time that a species lacks, adds a point: a new first point copies the value
    /// after it, a new last point copies the one before it, and an inner point is interpolated
    /// linearly between its neighbours. Each species needs at least one point of its own for these
    /// neighbour lookups.
    /// </summary>
    private void AddNeededDatapointsToSpecies()
    {
        for (var i = 0; i < datapoints.NumberOfDataPoints; i++)
        {
            var dpt = datapoints.GetDataPointByIndex(i)!;
            for (var s = 0; s < species.Count; s++)
            {
                var spcs = species.Values[s]!;
                if (spcs.datapoints!.IndexOfDataPoint(dpt) == -1)
                {
                    //new datapoint needs to be added to list and filled in
                    var newDpt = new clsCtmFileDataPoint();
                    newDpt.date = dpt.date;
                    newDpt.time = dpt.time;
                    spcs.datapoints.AddDataPoint(newDpt);

                    var nNewDptIndex = spcs.datapoints.IndexOfDataPoint(newDpt);
                    if (nNewDptIndex == 0)
                        newDpt.conc = spcs.datapoints.GetDataPointByIndex(1)!.conc;
                    else if (nNewDptIndex == spcs.datapoints.NumberOfDataPoints - 1)
                        newDpt.conc = spcs.datapoints.GetDataPointByIndex(spcs.datapoints.NumberOfDataPoints - 2)!.conc;
                    else
                    {
                        var pre = spcs.datapoints.GetDataPointByIndex(nNewDptIndex - 1)!;
                        var post = spcs.datapoints.GetDataPointByIndex(nNewDptIndex + 1)!;
                        if (pre.conc == post.conc)
                            newDpt.conc = pre.conc;
                        else
                        {
                            int seconds;
                            if (pre.date == post.date)
                                seconds = post.time - pre.time;
                            else
                            {
                                // Seconds across days are the rest of pre's day, plus post's time,
                                // plus whole days between; pre on day 10 at 43200 and post on day
                                // 11 at 43200 give 86400.
                                seconds = 24 * 60 * 60 - pre.time + post.time;
                                seconds += 24 * 60 * 60 * (post.date - 1 - pre.date);
                            }

                            var m = (post.conc - pre.conc) / seconds;
                            var b = -(m * pre.time - pre.conc);
                            // Time is counted in seconds from the start of pre's day. Continuing
                            // with concs 2 and 4, m is 2/86400 and b is 1, so a new point on day
                            // 11 at time 0 has newTime 86400 and conc 3.
                            var newTime = newDpt.time + 24 * 60 * 60 * (newDpt.date - pre.date);
                            var conc = m * newTime + b;
                            if (conc < 0)
                                conc = 0f;

                            newDpt.conc = conc;
                        }
                    }
                }
            }
        }
    }
}
