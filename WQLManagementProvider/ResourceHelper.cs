/*
 * Loads assemblies and copies files that are embedded as manifest resources of the running
 * assembly. UseEmbeddedAssemblies hooks the app domain's resolve event, so a failed assembly load
 * is retried from a resource named after the assembly plus ".dll". The extraction methods copy a
 * named resource to disk. ExtractResourceToFile reports each failure it recognizes as an
 * ExtractResultException whose Result tells the caller which case occurred.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Security.Cryptography;
using Microsoft.Win32;
using System.Linq;

#endregion

namespace WQLManagementProvider
{
    class ResourceHelper
    {
        internal enum ExtractResult
        {
            Ok,
            ResourceNotFound,
            DiskFull,
            PathTooLong,
            CanNotWriteFile
        }
        #region WFE Executable


        internal void UseEmbeddedAssemblies()
        {
            // Each call attaches another handler, and the handler stays attached for the life of
            // the app domain.
            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
            {
                string resourceName = new AssemblyName(args.Name).Name + ".dll";
                string resource = Array.Find(GetType().Assembly.GetManifestResourceNames(),
                    element => element.EndsWith(resourceName));
                if (resource == null)
                {
                    // Returning null lets the runtime go on with its normal failure for that name.
                    return null;
                }

                using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resource))
                {
                    Byte[] assemblyData = new Byte[stream.Length];
                    stream.Read(assemblyData, 0, assemblyData.Length);
                    return Assembly.Load(assemblyData);
                }
            };

        }

        /// <summary>
        /// The target file is created or truncated even when the resource is missing, which leaves
        /// an empty file and raises no error.
        /// </summary>
        public void WriteResourceToFile(string resourceName, string fileName)
        {
            using (var resource = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
            {
                using (var file = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                {
                    if (resource != null) resource.CopyTo(file);
                }
            }
        }
        internal class ExtractResultException : Exception
        {
            private ExtractResult m_result;

            public ExtractResult Result
            {
                get { return m_result; }
            }

            public ExtractResultException(ExtractResult result)
            {
                m_result = result;
            }

            public ExtractResultException(ExtractResult result, Exception e)
                : base("", e)
            {
                m_result = result;
            }
        }

        /// <summary>
        /// Copies the resource to fullPath, marks the file hidden and turns known failures into
        /// ExtractResultException.
        /// </summary>
        internal static void ExtractResourceToFile(string resource, string fullPath)
        {
            try
            {
                using (Stream resourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resource))
                {
                    if (resourceStream == null)
                    {
                        throw new ExtractResultException(ExtractResult.ResourceNotFound);
                    }

                    try
                    {
                        // Free space is checked only on the drive whose Name equals the path root,
                        // as "C:\" for "C:\dir\a.dll"; if no drive matches, First throws and the
                        // empty catch below skips the check.
                        String driveName = Path.GetPathRoot(fullPath);
                        DriveInfo driveInfo = DriveInfo.GetDrives().Where(d => d.Name == driveName).First();
                        if (driveInfo.AvailableFreeSpace < resourceStream.Length)
                        {
                            throw new ExtractResultException(ExtractResult.DiskFull);
                        }
                    }
                    catch (ExtractResultException)
                    {
                        // This rethrow keeps the DiskFull result from being swallowed by the
                        // catch-all that follows.
                        throw;
                    }
                    catch
                    {
                    }

                    Byte[] assemblyData = new Byte[resourceStream.Length];
                    resourceStream.Read(assemblyData, 0, (Int32)resourceStream.Length);
                    File.WriteAllBytes(fullPath, assemblyData);
                    // The file's attributes become exactly Hidden, which replaces any others it
                    // had.
                    File.SetAttributes(fullPath, FileAttributes.Hidden);
                }
            }
            catch (PathTooLongException e)
            {
                // This catch must stay ahead of the IOException catch, because
                // PathTooLongException derives from IOException and would otherwise be reported as
                // CanNotWriteFile.
                throw new ExtractResultException(ExtractResult.PathTooLong, e);
            }
            catch (IOException e)
            {
                // ExtractResultException thrown above is not an IOException, so ResourceNotFound
                // and DiskFull pass through unchanged.
                throw new ExtractResultException(ExtractResult.CanNotWriteFile, e);
            }
            catch (UnauthorizedAccessException e)
            {
                // Access denied, as when the hidden file of an earlier extraction is overwritten.
                throw new ExtractResultException(ExtractResult.CanNotWriteFile, e);
            }
        }
        #endregion
    }


}
