/*
 * Record that carries an imported picture file, its import scope and a flag for whether the file
 * is new.
 */
using System.Diagnostics.CodeAnalysis;
using uCoreServices;
using uStorage.Data;
namespace Calretec.BusinessLogic
{
    public record DataFlowNewFileImported(PictureFile pic, ImportFilesScope scope, bool newFile);
    }
