// Plain stand-in for the Stimulsoft report renderer (a paid product), with only the members the
// project calls: Load reads the template file as text, Render puts each variable's value in place
// of its {Name} in the template, and ExportDocument writes the rendered text to the requested file.
using System;
using System.Collections.Generic;
using System.IO;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Export;

namespace Stimulsoft.Report
{
    public enum StiExportFormat
    {
        Pdf,
        Word2007,
        Excel2007,
        Ppt2007,
        Html,
        Rtf
    }

    public class StiReport
    {
        private string _template;
        private string _rendered;

        public StiReport()
        {
            Dictionary = new StiDictionary();
        }

        public StiDictionary Dictionary { get; private set; }

        public void Load(string path)
        {
            _template = File.ReadAllText(path);
            _rendered = null;
        }

        public void Render(bool showProgress)
        {
            if (_template == null)
                throw new InvalidOperationException("No report template is loaded.");
            string text = _template;
            foreach (StiVariable variable in Dictionary.Variables)
                text = text.Replace("{" + variable.Name + "}", variable.Value);
            _rendered = text;
        }

        public void ExportDocument(StiExportFormat format, string fileName, StiExportSettings settings)
        {
            if (_rendered == null)
                throw new InvalidOperationException("The report is not rendered.");
            // The format and settings are ignored in this stub, which writes the rendered text as
            // plain text to any file name, unlike Stimulsoft, which writes the report as a
            // document in the requested export format.
            File.WriteAllText(fileName, _rendered);
        }
    }
}

namespace Stimulsoft.Report.Dictionary
{
    public class StiDictionary
    {
        public StiDictionary()
        {
            Databases = new List<StiDatabase>();
            Variables = new List<StiVariable>();
        }

        public List<StiDatabase> Databases { get; private set; }

        public List<StiVariable> Variables { get; private set; }
    }

    public class StiDatabase
    {
        public StiDatabase(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public class StiSqlDatabase : StiDatabase
    {
        public StiSqlDatabase(string name, string connectionString)
            : base(name)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; private set; }
    }

    public class StiVariable
    {
        public StiVariable(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }

        public string Value { get; private set; }
    }
}

namespace Stimulsoft.Report.Export
{
    public class StiExportSettings
    {
    }

    public class StiPdfExportSettings : StiExportSettings
    {
        public float ImageQuality { get; set; }
        public float ImageResolution { get; set; }
    }

    public class StiWord2007ExportSettings : StiExportSettings
    {
        public float ImageQuality { get; set; }
        public float ImageResolution { get; set; }
    }

    public class StiExcel2007ExportSettings : StiExportSettings
    {
        public float ImageQuality { get; set; }
        public float ImageResolution { get; set; }
    }
}
