/*
 * Reads and writes the contaminant sections of a PRJ-style text file: species (plus, for a
 * project, the list of simulated contaminants), kinetic reactions and filter elements. Each read
 * method checks the running 1-based record numbers and reports mismatches through
 * clsProject.MessagePasser.RaiseError. It then expects clsProject.UNK as the end-of-section
 * marker. Each save method writes a count, records numbered from 1 in the same field order the
 * reader uses, and the same marker, so a saved section reads back in the same layout. Kinetic
 * reactions and filter elements look species up by name in SpeciesList, so the species section has
 * to be read before them. Super filter elements refer to other filter elements by number, and
 * those numbers are resolved only after their whole section is read.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using ContamBase.nsElements;
using ContamBase.nsElements.nsFilterElements;
using ContamBase.nsExtensionMethods;

namespace ContamBase.nsLibraries
{
    /// <summary>
    /// The contaminant data of a project (or of a library file): species and contaminants, kinetic reactions,
    /// filter elements and source/sink elements.
    /// </summary>
    public partial class clsContamLibrary
    {
        /// <summary>
        /// Chooses the species-section layout: only a project file has the contaminant-number list
        /// before the species. Both spcs_read and spcs_save branch on this.
        /// </summary>
        public enum lib_type
        {
            project,
            library
        }

        /// <summary>
        /// Fixed by the constructor and never changed afterwards.
        /// </summary>
        private lib_type libType;
        private ISpecies speciesObject;                 // prototype that new species are made from
        /// <summary>
        /// Entries are the same objects held in SpeciesList, so spcs_save can write each one as its
        /// SpeciesList position plus one.
        /// </summary>
        private List<ISpecies> ctmList;                 // the simulated species (contaminants) in simulation order

        /// <summary>
        /// A species' position plus one is its number in the file and in GetSpeciesByNumber.
        /// </summary>
        public ObservableCollection<ISpecies> SpeciesList { get; private set; }
        public ObservableCollection<KineticReaction> KineticList { get; private set; }
        public ObservableCollection<TypedFilterElement> FilterElementList { get; private set; }

        /// <summary>
        /// Starts with empty lists and a plain Species as the prototype that spcs_read copies
        /// through CreateNew.
        /// </summary>
        public clsContamLibrary(lib_type LibraryType)
        {
            libType = LibraryType;
            speciesObject = new Species();
            ctmList = new List<ISpecies>();
            SpeciesList = new ObservableCollection<ISpecies>();
            KineticList = new ObservableCollection<KineticReaction>();
            FilterElementList = new ObservableCollection<TypedFilterElement>();
        }

        #region Species and contaminants

        /// <summary>
        /// Species read from now on are made by the CreateNew of this object.
        /// </summary>
        public void OverrideSpeciesObject(ISpecies newSpeciesObject)
        {
            speciesObject = newSpeciesObject;
        }

        /// <summary>
        /// Counts the simulated contaminants only, not every species in SpeciesList.
        /// </summary>
        public int nCtms { get { return ctmList.Count; } }

        /// <summary>
        /// Counts the contaminants flagged NonTrace; species that are not in the contaminant list
        /// are never counted.
        /// </summary>
        public int NumberOfNonTraceContaminants { get { return ctmList.Count(s => s.NonTrace); } }

        /// <summary>
        /// Gets a contaminant by its 0-based position in the contaminant list.
        /// </summary>
        public ISpecies getCtmByIndex(int index)
        {
            // An index outside 0..nCtms-1 makes the List indexer throw
            // ArgumentOutOfRangeException.
            return ctmList[index];
        }

        public List<string> GetCtmNames()
        {
            return ctmList.Select(s => s.Name).ToList();
        }

        /// <summary>
        /// Gets a species by its 1-based number.
        /// </summary>
        public ISpecies GetSpeciesByNumber(int number)
        {
            // Number 1 maps to index 0; a number of 0 or above the count throws from the
            // collection indexer.
            return SpeciesList[number - 1];
        }

        /// <returns>the species, or null if there is none of that name</returns>
        public ISpecies GetSpeciesByName(string name)
        {
            // String == is an ordinal, case-sensitive comparison; with duplicate names the
            // earliest species wins.
            return SpeciesList.FirstOrDefault(s => s.Name == name);
        }

        /// <summary>
        /// Reads the species section; a project's starts with the list of contaminant (species) numbers.
        /// </summary>
        /// <param name="Clear">true to replace the species held, false to add to them</param>
        public void spcs_read(clsBribemexReader FileReader, bool Clear)
        {
            // Used only to label read errors.
            string SectionName = "species data";
            if (Clear)
            {
                SpeciesList.Clear();
                ctmList.Clear();
            }
            // The offset of this read's species in SpeciesList. The file's contaminant numbers
            // count only this read's species, e.g. 3 species already held and contaminant number 2
            // give SpeciesList[3 + 2 - 1] = SpeciesList[4].
            int first = SpeciesList.Count;
            int[] ctmNumbers = new int[0];
            // Only a project file carries the contaminant count on its own line, followed by that
            // many numbers as next words.
            if (libType == lib_type.project)
            {
                ctmNumbers = new int[FileReader.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "number of contaminants", SectionName)];
                for (int i = 0; i < ctmNumbers.Length; i++)
                {
                    ctmNumbers[i] = ReadIntegerNext(FileReader, "contaminant number", SectionName);
                }
            }
            int nspcs = FileReader.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "number of species", SectionName);
            for (int i = 1; i <= nspcs; i++)
            {
                // Each record's first word must equal the running number; a mismatch is reported
                // but reading goes on.
                if (FileReader.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "species number", SectionName) != i)
                {
                    clsProject.MessagePasser.RaiseError(2, "Species number mis-match: " + i);
                }
                // Every species is made from the current prototype, so OverrideSpeciesObject
                // affects only later reads.
                ISpecies spcs = speciesObject.CreateNew();
                // This field order must match the columns that spcs_save writes.
                spcs.Simulated = FileReader.ReadBoolean(clsBribemexReader.ReadTypes.nextword);
                spcs.NonTrace = FileReader.ReadBoolean(clsBribemexReader.ReadTypes.nextword);
                spcs.MolecularWeight = ReadSingleNext(FileReader, "molecular weight", SectionName);
                spcs.MeanDiameter = ReadSingleNext(FileReader, "mean diameter", SectionName);
                spcs.EffectiveDensity = ReadSingleNext(FileReader, "effective density", SectionName);
                spcs.DecayRate = ReadSingleNext(FileReader, "decay rate", SectionName);
                spcs.MolecularDiffusion = ReadSingleNext(FileReader, "molecular diffusion", SectionName);
                spcs.DefaultConcentration = ReadSingleNext(FileReader, "default concentration", SectionName);
                spcs.SpecificHeat = ReadSingleNext(FileReader, "specific heat", SectionName);
                spcs.Kuv = ReadSingleNext(FileReader, "UV susceptibility", SectionName);
                spcs.DefaultConcentrationUnits = ReadShortNext(FileReader, "concentration units", SectionName);
                spcs.MeanDiameterUnits = ReadShortNext(FileReader, "diameter units", SectionName);
                spcs.EffectiveDensityUnits = ReadShortNext(FileReader, "density units", SectionName);
                spcs.MolecularDiffusionUnits = ReadShortNext(FileReader, "diffusion units", SectionName);
                spcs.SpecificHeatUnits = ReadShortNext(FileReader, "specific heat units", SectionName);
                // The name is a single word; the description takes the whole following line.
                spcs.Name = FileReader.ReadString(clsBribemexReader.ReadTypes.nextword);
                spcs.Description = FileReader.ReadString(clsBribemexReader.ReadTypes.allofnextline);
                SpeciesList.Add(spcs);
            }
            // Contaminant numbers are resolved after all species are read because they refer
            // forward to them. An out-of-range number is reported and skipped, so ctmList can end
            // up shorter than the count read.
            foreach (int n in ctmNumbers)
            {
                if (n < 1 || n > nspcs)
                {
                    clsProject.MessagePasser.RaiseError(2, "Invalid contaminant number: " + n);
                }
                else
                {
                    ctmList.Add(SpeciesList[first + n - 1]);
                }
            }
            // Consumes the end-of-section line and reports an error if it is not the UNK marker.
            CheckEndOfSection(FileReader, SectionName, "spcs_read");
        }

        public void spcs_save(StreamWriter SWriter)
        {
            // A library file omits both contaminant lines, matching spcs_read.
            if (libType == lib_type.project)
            {
                SWriter.WriteLine("{0} ! contaminants:", ctmList.Count);
                // Writes positions, not names: contaminants at SpeciesList[0] and SpeciesList[2]
                // give " 1 3".
                SWriter.WriteLine(" " + string.Join(" ", ctmList.Select(s => SpeciesList.IndexOf(s) + 1)));
            }
            SWriter.WriteLine("{0} ! species:", SpeciesList.Count);
            SWriter.WriteLine("! # s t   molwt    mdiam       edens       decay         Dm         CCdef        Cp          Kuv     u[5]      name");
            for (int i = 0; i < SpeciesList.Count; i++)
            {
                ISpecies s = SpeciesList[i];
                // One line per species: number, two 0/1 flags, eight ToIG6String values, five unit
                // codes and the name, all in spcs_read's order. The description goes on its own
                // line after it.
                SWriter.WriteLine("{0,3} {1} {2} {3} {4} {5} {6} {7} {8} {9} {10} {11} {12} {13} {14} {15} {16}", i + 1, s.Simulated ? 1 : 0, s.NonTrace ? 1 : 0,
                    s.MolecularWeight.ToIG6String(), s.MeanDiameter.ToIG6String(), s.EffectiveDensity.ToIG6String(), s.DecayRate.ToIG6String(),
                    s.MolecularDiffusion.ToIG6String(), s.DefaultConcentration.ToIG6String(), s.SpecificHeat.ToIG6String(), s.Kuv.ToIG6String(),
                    s.DefaultConcentrationUnits, s.MeanDiameterUnits, s.EffectiveDensityUnits, s.MolecularDiffusionUnits, s.SpecificHeatUnits, s.Name);
                SWriter.WriteLine(s.Description);
            }
            // The marker that CheckEndOfSection expects when the section is read back.
            SWriter.WriteLine("{0}", clsProject.UNK);
        }

        #endregion

        #region Kinetic reactions

        /// <summary>
        /// Number 1 maps to index 0; an out-of-range number throws.
        /// </summary>
        public KineticReaction GetKineticReactionByNumber(int number)
        {
            return KineticList[number - 1];
        }

        /// <returns>the 1-based number, 0 if there is none of that name</returns>
        public int GetKineticReactionNumberByName(string name)
        {
            // IndexOf returns -1 when the name is missing, and adding 1 turns that into 0. With
            // duplicates the first match is used.
            return KineticList.Select(kr => kr.Name).ToList().IndexOf(name) + 1;
        }

        public void kinetic_read(clsBribemexReader FileReader)
        {
            string SectionName = "kinetic reaction data";
            // Always replaces the reactions held; there is no append mode as in spcs_read.
            KineticList.Clear();
            int nkinr = FileReader.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "number of kinetic reactions", SectionName);
            for (int i = 1; i <= nkinr; i++)
            {
                if (FileReader.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "reaction number", SectionName) != i)
                {
                    clsProject.MessagePasser.RaiseError(2, "Kinetic reaction number mis-match: " + i);
                }
                KineticReaction kr = new KineticReaction();
                // The term count and the name share the numbered line, and the description fills
                // the next line.
                int nterms = ReadIntegerNext(FileReader, "number of reaction terms", SectionName);
                kr.Name = FileReader.ReadString(clsBribemexReader.ReadTypes.nextword);
                kr.Description = FileReader.ReadString(clsBribemexReader.ReadTypes.allofnextline);
                for (int j = 0; j < nterms; j++)
                {
                    // Each term is on its own line: product name, source name, coefficient. Names
                    // are looked up in the species already read, and an unknown name yields null.
                    ISpecies product = GetSpeciesByName(FileReader.ReadString(clsBribemexReader.ReadTypes.firstwordnextline));
                    ISpecies source = GetSpeciesByName(FileReader.ReadString(clsBribemexReader.ReadTypes.nextword));
                    kr.ReactionDataList.Add(new ReactionData(product, source, ReadSingleNext(FileReader, "reaction coefficient", SectionName)));
                }
                KineticList.Add(kr);
            }
            CheckEndOfSection(FileReader, SectionName, "kinetic_read");
        }

        public void kinetic_save(StreamWriter SWriter)
        {
            SWriter.WriteLine("{0} ! kinetic reactions:", KineticList.Count);
            for (int i = 0; i < KineticList.Count; i++)
            {
                KineticReaction kr = KineticList[i];
                // Writes number, term count and name in the order kinetic_read reads them.
                SWriter.WriteLine("{0,3} {1} {2}", i + 1, kr.ReactionDataList.Count, kr.Name);
                SWriter.WriteLine(kr.Description);
                foreach (ReactionData rd in kr.ReactionDataList)
                {
                    // Species are written by name, so they must resolve against SpeciesList when
                    // the section is read back.
                    SWriter.WriteLine("  {0} {1} {2}", rd.product.Name, rd.source.Name, rd.ReactionCoefficient.ToIG6String());
                }
            }
            SWriter.WriteLine("{0}", clsProject.UNK);
        }

        #endregion

        #region Filter elements

        public TypedFilterElement GetFilterElementByNumber(int number)
        {
            return FilterElementList[number - 1];
        }

        /// <returns>the 1-based number, 0 if there is none of that name</returns>
        public int GetFilterElementNumberByName(string name)
        {
            return FilterElementList.Select(fe => fe.Name).ToList().IndexOf(name) + 1;
        }

        public void flte_read(clsBribemexReader FileReader)
        {
            string SectionName = "filter element data";
            // Always replaces the elements held.
            FilterElementList.Clear();
            int nfe = FileReader.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "number of filter elements", SectionName);
            for (int i = 1; i <= nfe; i++)
            {
                if (FileReader.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "filter element number", SectionName) != i)
                {
                    clsProject.MessagePasser.RaiseError(2, "Filter element number mis-match: " + i);
                }
                // The type word is converted by TypedFilterElement.flte_type. Any type other than
                // the four named cases falls to the default branch and becomes a
                // ConstantEffFilterElement.
                string ftype = FileReader.ReadString(clsBribemexReader.ReadTypes.nextword);
                float area = ReadSingleNext(FileReader, "area", SectionName);
                float depth = ReadSingleNext(FileReader, "depth", SectionName);
                float dens = ReadSingleNext(FileReader, "density", SectionName);
                short ual = ReadShortNext(FileReader, "area and depth units", SectionName);
                short ud = ReadShortNext(FileReader, "density units", SectionName);
                string name = FileReader.ReadString(clsBribemexReader.ReadTypes.nextword);
                string desc = FileReader.ReadString(clsBribemexReader.ReadTypes.allofnextline);
                // What n means depends on the type: data points for particle, species for gaseous
                // and constant efficiency, sub-elements for a super element, lamp age for UVGI.
                int n = FileReader.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "number of values", SectionName);
                TypedFilterElement fe;
                switch (TypedFilterElement.flte_type(ftype))
                {
                    case TypedFilterElement.FilterElementType.Simple_Particle:
                        ParticleFilterElement pf = new ParticleFilterElement(name, desc, area, depth, dens, ual, ud);
                        // Particle data are the size units followed by n size/efficiency pairs
                        // read as next words.
                        pf.SizeUnits = ReadShortNext(FileReader, "size units", SectionName);
                        for (int j = 0; j < n; j++)
                        {
                            pf.Size.Add(ReadSingleNext(FileReader, "particle size", SectionName));
                            pf.Efficiency.Add(ReadSingleNext(FileReader, "efficiency", SectionName));
                        }
                        fe = pf;
                        break;
                    case TypedFilterElement.FilterElementType.Simple_Gaseous:
                        GaseousFilterElement gf = new GaseousFilterElement(name, desc, area, depth, dens, ual, ud);
                        for (int j = 0; j < n; j++)
                        {
                            GaseousFilterElement.GasEfficiency ge = new GaseousFilterElement.GasEfficiency();
                            // Each gaseous species entry starts a line with its point count, then
                            // the breakthrough and the species name, then that many
                            // loading/efficiency pairs.
                            int npts = FileReader.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "number of points", SectionName);
                            ge.BreakThrough = ReadSingleNext(FileReader, "breakthrough", SectionName);
                            ge.Species = GetSpeciesByName(FileReader.ReadString(clsBribemexReader.ReadTypes.nextword));
                            for (int k = 0; k < npts; k++)
                            {
                                ge.Loading.Add(ReadSingleNext(FileReader, "loading", SectionName));
                                ge.Efficiency.Add(ReadSingleNext(FileReader, "efficiency", SectionName));
                            }
                            gf.SpeciesEfficiencies.Add(ge);
                        }
                        fe = gf;
                        break;
                    case TypedFilterElement.FilterElementType.UVGI:
                        // n is the age of the lamps
                        UVGIFilterElement uv = new UVGIFilterElement(name, desc, area, depth, dens, ual, ud);
                        uv.age = (short)n;
                        // Thirteen values in fixed order, matching the 4 + 5 + 4 values that
                        // flte_save writes on three lines.
                        float[] v = new float[13];
                        for (int j = 0; j < v.Length; j++)
                        {
                            v[j] = ReadSingleNext(FileReader, "UVGI parameter", SectionName);
                        }
                        uv.Sdes = v[0]; uv.Udes = v[1]; uv.Fdes = v[2]; uv.Kdes = v[3];
                        uv.C0 = v[4]; uv.C1 = v[5]; uv.C2 = v[6]; uv.C3 = v[7]; uv.C4 = v[8];
                        uv.K0 = v[9]; uv.K1 = v[10]; uv.Ades = v[11]; uv.ITdes = v[12];
                        // Three unit codes follow the thirteen values.
                        uv.u_Udes = ReadShortNext(FileReader, "lamp output units", SectionName);
                        uv.u_Fdes = ReadShortNext(FileReader, "lifetime units", SectionName);
                        uv.u_Ades = ReadShortNext(FileReader, "approach area units", SectionName);
                        fe = uv;
                        break;
                    case TypedFilterElement.FilterElementType.Super_Element:
                        SuperFilterElement sf = new SuperFilterElement(name, desc, area, depth, dens, ual, ud);
                        // Only the numbers are stored here, because a super element can refer to
                        // elements that come later in the section.
                        sf.SubElementIndexes = new int[n];
                        for (int j = 0; j < n; j++)
                        {
                            sf.SubElementIndexes[j] = ReadIntegerNext(FileReader, "sub-element number", SectionName);
                        }
                        fe = sf;
                        break;
                    default:
                        // The catch-all branch for every other type: n species-name/efficiency
                        // lines.
                        ConstantEffFilterElement cef = new ConstantEffFilterElement(name, desc, area, depth, dens, ual, ud);
                        for (int j = 0; j < n; j++)
                        {
                            cef.Species.Add(GetSpeciesByName(FileReader.ReadString(clsBribemexReader.ReadTypes.firstwordnextline)));
                            cef.Efficiency.Add(ReadSingleNext(FileReader, "efficiency", SectionName));
                        }
                        fe = cef;
                        break;
                }
                FilterElementList.Add(fe);
            }
            // super elements refer to other elements by number
            foreach (SuperFilterElement sf in FilterElementList.OfType<SuperFilterElement>())
            {
                // This runs after all nfe elements are listed; the list was cleared first, so
                // numbers 1..nfe are exactly its entries. An invalid number is reported and left
                // out of SubElements.
                foreach (int nr in sf.SubElementIndexes)
                {
                    if (nr < 1 || nr > nfe)
                    {
                        clsProject.MessagePasser.RaiseError(2, "Invalid sub-element number, filter element " + sf.Name);
                    }
                    else
                    {
                        sf.SubElements.Add(FilterElementList[nr - 1]);
                    }
                }
            }
            CheckEndOfSection(FileReader, SectionName, "flte_read");
        }

        public void flte_save(StreamWriter SWriter)
        {
            SWriter.WriteLine("{0} ! filter elements:", FilterElementList.Count);
            for (int i = 0; i < FilterElementList.Count; i++)
            {
                TypedFilterElement fe = FilterElementList[i];
                // The header line holds number, type name, area, depth, density, area/depth units,
                // density units and name. The description goes on the next line.
                SWriter.WriteLine("{0,3} {1} {2} {3} {4} {5} {6} {7}", i + 1, fe.flte_name, fe.Area.ToIG6String(), fe.Depth.ToIG6String(),
                    fe.Density.ToIG6String(), fe.AreaUnits, fe.DensityUnits, fe.Name);
                SWriter.WriteLine(fe.Description);
                // Saving switches on the element's FilterType, while reading switched on the
                // parsed type word; each branch writes what the matching read branch consumes.
                switch (fe.FilterType)
                {
                    case TypedFilterElement.FilterElementType.Simple_Particle:
                        ParticleFilterElement pf = (ParticleFilterElement)fe;
                        // The count comes first on the line because the reader takes it as the
                        // line's first word; the size units follow.
                        SWriter.WriteLine("  {0} {1} ! points, size units", pf.Size.Count, pf.SizeUnits);
                        for (int j = 0; j < pf.Size.Count; j++)
                        {
                            SWriter.WriteLine("  {0} {1}", pf.Size[j].ToIG6String(), pf.Efficiency[j].ToIG6String());
                        }
                        break;
                    case TypedFilterElement.FilterElementType.Simple_Gaseous:
                        GaseousFilterElement gf = (GaseousFilterElement)fe;
                        // The count is followed by one block per species: a line of point count,
                        // breakthrough and species name, then the pairs.
                        SWriter.WriteLine("  {0} ! species", gf.SpeciesEfficiencies.Count);
                        foreach (GaseousFilterElement.GasEfficiency ge in gf.SpeciesEfficiencies)
                        {
                            SWriter.WriteLine("  {0} {1} {2}", ge.Loading.Count, ge.BreakThrough.ToIG6String(), ge.Species.Name);
                            for (int j = 0; j < ge.Loading.Count; j++)
                            {
                                SWriter.WriteLine("    {0} {1}", ge.Loading[j].ToIG6String(), ge.Efficiency[j].ToIG6String());
                            }
                        }
                        break;
                    case TypedFilterElement.FilterElementType.UVGI:
                        UVGIFilterElement uv = (UVGIFilterElement)fe;
                        // The age sits where other types write their count, and the reader casts
                        // that value back into age.
                        SWriter.WriteLine("  {0} ! age", uv.age);
                        SWriter.WriteLine("  {0} {1} {2} {3}", uv.Sdes.ToIG6String(), uv.Udes.ToIG6String(), uv.Fdes.ToIG6String(), uv.Kdes.ToIG6String());
                        SWriter.WriteLine("  {0} {1} {2} {3} {4}", uv.C0.ToIG6String(), uv.C1.ToIG6String(), uv.C2.ToIG6String(), uv.C3.ToIG6String(), uv.C4.ToIG6String());
                        SWriter.WriteLine("  {0} {1} {2} {3}", uv.K0.ToIG6String(), uv.K1.ToIG6String(), uv.Ades.ToIG6String(), uv.ITdes.ToIG6String());
                        SWriter.WriteLine("  {0} {1} {2}", uv.u_Udes, uv.u_Fdes, uv.u_Ades);
                        break;
                    case TypedFilterElement.FilterElementType.Super_Element:
                        SuperFilterElement sf = (SuperFilterElement)fe;
                        // Sub-elements are written as list positions plus one: sub-elements at
                        // indexes 0 and 2 give "2 1 3".
                        SWriter.WriteLine("  {0} {1}", sf.SubElements.Count, string.Join(" ", sf.SubElements.Select(sub => FilterElementList.IndexOf(sub) + 1)));
                        break;
                    default:
                        ConstantEffFilterElement cef = (ConstantEffFilterElement)fe;
                        SWriter.WriteLine("  {0} ! species", cef.Species.Count);
                        for (int j = 0; j < cef.Species.Count; j++)
                        {
                            SWriter.WriteLine("  {0} {1}", cef.Species[j].Name, cef.Efficiency[j].ToIG6String());
                        }
                        break;
                }
            }
            // End-of-section marker, as in the other save methods.
            SWriter.WriteLine("{0}", clsProject.UNK);
        }

        #endregion

        #region Reading helpers

        /// <summary>
        /// These helpers read the next word on the current line. The field title and section name
        /// are passed only so errors can identify the value.
        /// </summary>
        private static int ReadIntegerNext(clsBribemexReader FileReader, string FieldTitle, string SectionName)
        {
            return FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, FieldTitle, SectionName);
        }

        private static short ReadShortNext(clsBribemexReader FileReader, string FieldTitle, string SectionName)
        {
            return FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, FieldTitle, SectionName);
        }

        private static float ReadSingleNext(clsBribemexReader FileReader, string FieldTitle, string SectionName)
        {
            return FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, FieldTitle, SectionName);
        }

        private static void CheckEndOfSection(clsBribemexReader FileReader, string SectionName, string MethodName)
        {
            // The section must end with a line whose first word equals clsProject.UNK; otherwise
            // the error names the calling method.
            if (FileReader.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "end of section indicator", SectionName) != clsProject.UNK)
            {
                clsProject.MessagePasser.RaiseError(2, "PRJ read error in " + MethodName);
            }
        }

        #endregion
    }
}
