/*
 * Reads all embedded metadata of one image file. Execute checks that the file exists and opens a
 * read stream. It passes that stream and the file info to MetadataReader.ProcessMetaData through
 * an OperationState, then copies the resulting directories and EXIF tags into Output. A missing
 * file, a non-zero state result or an exception sets Result to FailedToRead, and an exception is
 * also stored in Exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GraphicProcessor.Commands;
using GraphicProcessor.Exif;
using uCoreServices.Enumerations;
using uCoreServices.FAL;
using MetadataExtractor;
using Calretec.Platform.Memory;

namespace GraphicProcessor;

public class GraphicCmd_ReadMetadaFull : CommandBase
{
    #region Params

    public class InputParams
    {
        public string Filename;
    }

    #endregion

    #region Objects

    public class OutputObject
    {
        public ExifTagCollection                           Metadata;
        public MetaData_VideoItem                          VideoMetadata;
        public IEnumerable<MetadataExtractor.Directory>    MakerNotes;
    }

    #endregion

    #region - fields -

    private InputParams     _input;
    private OutputObject    _output;

    #endregion

    #region - ctor -

    public GraphicCmd_ReadMetadaFull()
    {
        // Output is created up front so callers can read it even when Execute returns early on a
        // missing file; its fields then stay null.
        Output = new OutputObject();
    }

    #endregion

    public InputParams Input
    {
        get => _input;
        set => _input = value;
    }

    public OutputObject Output
    {
        get => _output;
        set => _output = value;
    }

    internal override void Execute()
    {
        FileInfoExt fi = new FileInfoExt(Input.Filename);

        if (!fi.Exists)
        {
            Result = ResultCode.FailedToRead;
            return;
        }

        // Success is set first and is only overwritten by the failure paths below.
        Result = ResultCode.Succesfull;

        Stream stream = null;
        try
        {
            stream = File.OpenRead(Input.Filename);

            var state = new OperationState { FileInfo = fi, ContentStream = stream };
            MetadataReader.ProcessMetaData(state);
            // Any non-zero state result counts as a read failure, yet the directories and tags are
            // still copied into Output afterwards.
            if ((int)state.Result != 0)
            {
                Result = ResultCode.FailedToRead;
            }

            Output.MakerNotes = state.Directories;
            Output.Metadata   = new ExifTagCollection(state.ExifTags);
        }
        catch (Exception ex)
        {
            Exception   = ex;
            Result      = ResultCode.FailedToRead;
        }
        finally
        {
            // Closing here releases the file handle on both the success and the exception path;
            // stream is still null if OpenRead itself threw.
            stream?.Close();
        }
    }
}
