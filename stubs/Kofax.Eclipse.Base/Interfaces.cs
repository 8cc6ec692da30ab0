// Stand-in for the host's SDK (Kofax.Eclipse.Base): the interfaces and enums that the connector and
// its stand-in host use, with only the members that they call. Index-field positions are 0-based;
// documents and pages are numbered from 1.
using System;
using System.Collections.Generic;
using System.IO;

namespace Kofax.Eclipse.Base
{
    public enum ReleaseMode { SinglePage, MultiPage }

    public enum ReleaseResult { Success, Failure }

    public interface IScript
    {
        Guid Id { get; }
        string Name { get; }
        string Description { get; }
    }

    /// <summary>An installed exporter (page output converter and the like) with its own settings.</summary>
    public interface IExporter : IScript
    {
        void DeserializeSettings(Stream input);
        void SerializeSettings(Stream output);
    }

    /// <summary>An exporter that converts a page image into another file format.</summary>
    public interface IPageOutputConverter : IExporter
    {
        /// <summary>Writes the page to outputFileName; options are converter specific (the Image-to-PDF converter reads "FaintText").</summary>
        void Convert(IPage page, string outputFileName, IDictionary<string, string> options);
    }

    public interface IIndexField
    {
        string Label { get; }
    }

    public interface IJob
    {
        IIndexField[] IndexFields { get; }
    }

    /// <summary>The host's licence data.</summary>
    public interface IApplication
    {
        string SerialNumber { get; }
        string LicenseLevel { get; }
    }

    public interface IPage
    {
        int Number { get; }
        int SheetNumber { get; }
        DateTime CreationDateTime { get; }
        string OutputFileName { get; }
    }

    public interface IPageEx : IPage
    {
        IDictionary<string, string> Properties { get; }
    }

    public interface IDocument
    {
        int Number { get; }
        DateTime CreationDateTime { get; }
        int IndexDataCount { get; }
        Guid GetIndexDataId(int position);
        string GetIndexDataLabel(int position);
        string GetIndexDataValue(int position);
        string GetIndexDataValue(string label);
        int PageCount { get; }
        IPage GetPage(int pageNumber);
    }

    public interface IBatch
    {
        string Name { get; }
        DateTime CreationDateTime { get; }
        int IndexFieldCount { get; }
        IIndexField GetIndexField(int position);
        int DocumentCount { get; }
        int FirstDocumentNumber { get; }
        int LastDocumentNumber { get; }
        IDocument GetDocument(int docNumber);
    }

    public interface IBatchEx : IBatch
    {
        int BitonalImagesCount { get; }
        int ColorImagesCount { get; }
        int GrayscaleImagesCount { get; }
        int ManuallyDeletedPagesCount { get; }
        int TotalImagesCount { get; }
        int TotalPagesCount { get; }
        int VRSDeletedPagesCount { get; }
    }

    public interface IReleaseScript : IScript
    {
        ReleaseMode WorkingMode { get; }
        bool IsSupported(ReleaseMode mode);
        void DeserializeSettings(Stream input);
        void SerializeSettings(Stream output);
        void Setup(IList<IExporter> exporters, IIndexField[] indexFields, IDictionary<string, string> releaseData);
        object StartRelease(IList<IExporter> exporters, IIndexField[] indexFields, IDictionary<string, string> releaseData);
        object StartBatch(IBatch batch);
        void Release(IDocument document);
        object StartDocument(IDocument document);
        void Release(IPage page);
        void EndDocument(IDocument document, object handle, ReleaseResult result);
        void EndBatch(IBatch batch, object handle, ReleaseResult result);
        void EndRelease(object handle, ReleaseResult result);
    }

    public interface IReleaseScript2 : IReleaseScript
    {
        void Setup(IList<IExporter> exporters, IJob job, IDictionary<string, string> releaseData, IApplication licenseData);
        void CustomizeSettings(IList<IExporter> exporters, IJob job, IApplication licenseData);
        object StartRelease(IList<IExporter> exporters, IIndexField[] indexFields, IDictionary<string, string> releaseData, IApplication licenseData);
    }
}
