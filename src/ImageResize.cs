using System;
using System.Drawing;
using System.IO;

namespace IXVEVO.CUE.Gallery.Framework.Tray
{
    public class ImageResize
    {
        #region Private Data

        private const string _JPEGExtension = ".jpg";
        private const string _AllowOnlyNumeric = "[^0-9]";
        private const int _MaxLenForNewDirectory = 150;
        /// <summary>
        /// Characters reserved at the end of the name for the appended "WidthxHeight" suffix.
        /// </summary>
        private const int _AppendCharToNewFileName = 10;
        #endregion

        #region Constructor(s)
        /// <summary>
        /// Constructor
        /// </summary>
        public ImageResize()
        { }
        #endregion

        #region Helper functions
        /// <summary>
        /// This function appends the dimensions of the resized image to the original filename to 
        /// create the new file name of the resized image. 
        /// </summary>
        /// <param name="filePath">FileNAme of the image.</param>
        /// <param name="imgSize">width and hight of the resized image.</param>
        /// <returns>new file name of the resized image.</returns>
        private string ChangeFileName(string filePath, System.Drawing.Size imgSize)
        {
            string newFilePath = string.Empty;

            try
            {

                if (!filePath.Equals (string.Empty) && !imgSize.IsEmpty)
                {           
                    string fileDirName = Path.GetDirectoryName(filePath);
                    string fileName = Path.GetFileNameWithoutExtension(filePath);
                    string extension = Path.GetExtension(filePath);

                    // Truncate the OrigName if necessary
                    if (fileName.Length > _MaxLenForNewDirectory - _AppendCharToNewFileName)
                    {
                        // Names longer than 140 characters (150 minus the 10 reserved) are cut to
                        // 140, so the appended dimensions still fit within 150.
                        fileName = fileName.Substring(0, _MaxLenForNewDirectory - _AppendCharToNewFileName);
                    }

                    // The dimensions go straight after the name with no separator, e.g. "beach" at
                    // 640 by 480 becomes "beach640x480".
                    fileName = fileName + imgSize.Width + "x" + imgSize.Height;
                
                        newFilePath = fileDirName + "\\" + fileName + extension;

                   
                    return newFilePath;                
                }                
            }
            catch
            { }
            // Reached when the path or size is empty or an exception was caught; the caller then
            // gets the original path back.
            return filePath;
        }
        #endregion

        #region Private Methods
        private System.Drawing.Size ConverPercToPixel(System.Drawing.Size originalImgSize, System.Drawing.Size resizeImgSize, bool maintainAspectRatio)
        {
            System.Drawing.Size szReSize = new System.Drawing.Size();
            int iWidth = resizeImgSize.Width;
            int iHeigth = resizeImgSize.Height;

            // Sizes are whole percentages with integer division, e.g. 1999 pixels at 50 gives 999;
            // fractions are dropped.
            int tempWidth = (originalImgSize.Width * iWidth) / 100;
            int tempHeight = (originalImgSize.Height * iHeigth) / 100;

            // With the aspect ratio kept, the percentage pixel size is only a bound passed to
            // CalculateReducedSize.
            if (maintainAspectRatio)
            {
                // The larger bound goes first, as ResizeAllDialog passes it.
                szReSize = IXVEVO.CUE.Utilities.Drawing.DrawingUtil.CalculateReducedSize(originalImgSize,
                                                                          Math.Max(tempWidth, tempHeight), Math.Min(tempWidth, tempHeight));
            }
            else
            {
                szReSize = this.WithoutMaintainAspectRatio(originalImgSize, new System.Drawing.Size(tempWidth, tempHeight));
            }

            return szReSize;
        }

        private System.Drawing.Size WithoutMaintainAspectRatio(
            System.Drawing.Size originalImgSize, System.Drawing.Size resizeImgSize)
        {
            // If the width and hight of the target is less than the originalfile only then resize other wise
            // return the original image size.
            if (resizeImgSize.Width < originalImgSize.Width && resizeImgSize.Height < originalImgSize.Height)
            {
                return resizeImgSize;
            }
            // If either dimension is equal or larger, the image keeps its original size.
            return originalImgSize;            
        }

        private void ResizeImage(string oldFileName,
            string newFileName, System.Drawing.Size resizedImageSize,
            bool maintainAspectRatio, bool changeFileExtension)
        {
            System.Drawing.Size reducedImgSize = new System.Drawing.Size();

            try
            {
                if (File.Exists(oldFileName))
                {
                    using (IXVEVO.CUE.ImageLibrary.Drawing.Bitmap bmpFile = new IXVEVO.CUE.ImageLibrary.Drawing.Bitmap(oldFileName))
                    {
                        if (maintainAspectRatio)
                        {
                            reducedImgSize = IXVEVO.CUE.Utilities.Drawing.DrawingUtil.CalculateReducedSize(bmpFile.Size,
                                                                                      Math.Max(resizedImageSize.Width, resizedImageSize.Height),
                                                                                      Math.Min(resizedImageSize.Width, resizedImageSize.Height));
                        }
                        else
                        {
                            reducedImgSize = this.WithoutMaintainAspectRatio(bmpFile.Size, resizedImageSize);
                        }

                        if (changeFileExtension)
                        {
                            // Only the name changes here, e.g. "a.png" becomes "a.jpg".
                            newFileName = Path.ChangeExtension(newFileName, _JPEGExtension);
                        }

                        // The scale happens before the save, so the file written always has the
                        // reduced size.
                        bmpFile.Scale(reducedImgSize);
                        bmpFile.Save(newFileName);

                        bmpFile.Dispose();
                    }
                }
                else
                {
                    string strError = "File not found: " + oldFileName;
                    // The missing file is raised as an exception, which the catch below wraps like
                    // any other failure.
                    throw new FileNotFoundException(strError);
                }

            }
            catch (Exception exp)
            {
                // The message is kept and the original exception becomes the inner exception.
                throw new Exception(exp.Message, exp);
            }
        }
        #endregion

        #region Public Members

        /// <summary>
        /// Resize the given image.
        /// </summary>
        /// <param name="sourceFile">Image File Name.</param>
        /// <param name="newFileName">The Name of the newly created image file.</param>
        /// <param name="resizedImageSize">Required Size of the image</param>
        /// <param name="maintainAspectRatio">To maintain the aspect ratio or not.</param>
        /// <param name="changeFileExtension">To change the extension or not.</param>
        /// <param name="isPercentageWise">The size(resizedImageSize) is in percentage or not.</param>
        public void ResizeAndSaveImageAs(
            string sourceFile, string newFileName, 
            System.Drawing.Size resizedImageSize,
            bool maintainAspectRatio, bool changeFileExtension, bool isPercentageWise)
        {
            // The checks use Equals on the argument, so a null name throws NullReferenceException
            // rather than ArgumentException.
            if (sourceFile.Equals(string.Empty))
            {
                throw new ArgumentException("Source file name is empty");
            }
            if(newFileName.Equals(string.Empty))
            {
                throw new ArgumentException("New file image file name is empty");
            }
            // A size of 0 by 0 is rejected; a size with only one dimension zero passes this check.
            if (resizedImageSize.IsEmpty)
            {
                throw new ArgumentException("Target image size is empty");
            }

            if (isPercentageWise)
            {
                // convert height and width in pixles
                // If the source cannot be read here, the caller gets the error; the
                // percentage values never go on as a pixel size.
                using (System.Drawing.Image original = System.Drawing.Image.FromFile(sourceFile))
                {
                    resizedImageSize = ConverPercToPixel(original.Size, resizedImageSize, maintainAspectRatio);
                }
            }
            
            // Any exception from the resize, including a missing source file, is passed on to
            // the caller.
            ResizeImage(sourceFile, newFileName,
                resizedImageSize, maintainAspectRatio, changeFileExtension);
        }

        #endregion
    }
}
