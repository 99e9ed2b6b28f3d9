/*
 * Holds a print template: page size and orientation, a title, a background picture and the keyed
 * DataItems, plus XmlFile, the path it was loaded from or saved to. XmlSerializer writes the
 * public read/write properties. BackImg is excluded and is rebuilt from ImgData, the Base64 copy
 * of the picture. Setting BackImage reads that picture file from the application directory and
 * re-encodes it into ImgData, while BackImg decodes ImgData lazily and caches the result.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using System.Drawing;

namespace Qualevex.DllPrint
{
    /// <summary>
    /// 模板类
    /// </summary>
    [Serializable]
    public class Template
    {

        private int _id;
        private float  _PagerWidth;
        
        private bool _Landscape;
        private float _PagerHeight;
        private string _title =  "";
        [XmlIgnore]
        private Image _BackImg;
        private string _BackImage = "";
        private string _ImgData = "";
        /// <summary>
        /// Keyed by DataItem.ItemKey; Print.GetItem and AddInfo rely on each item's key matching
        /// its dictionary key.
        /// </summary>
        private SerializableDictionary<string, DataItem> _Items = new SerializableDictionary<string, DataItem>();
        private string _XmlFile = "";

        public Template()
        {
        }

        public int id
        {
            get
            {
                return _id;
            }
            set
            {
                this._id = value;
            }
        }

        public string title
        {
            get
            {
                return _title;
            }
            set
            {
                this._title = value;
            }
        }

        public float PagerWidth
        {
            get
            {
                return this._PagerWidth;
            }
            set
            {
                this._PagerWidth = value;
            }
        }

        public bool Landscape
        {
            get
            {
                return _Landscape;
            }
            set
            {
                _Landscape = value;
            }
        }

        public float PagerHeight
        {
            get
            {
                return _PagerHeight;
            }
            set
            {
                _PagerHeight = value;
            }
        }
        [XmlIgnore]
        public Image BackImg
        {
            get
            {
                // The picture is decoded only once, and the cached image is returned afterwards
                // until a new one is set.
                if (_BackImg == null && _ImgData.Length>0)
                {
                    _BackImg = StringToImage(_ImgData);
                }
                return _BackImg;

            }
            set
            {
                _BackImg = value;
            }
        }

        public string BackImage
        {
            get
            {
                // When the referenced file is gone, the picture is restored from the embedded
                // Base64 data, so templates keep working without the file. A picture already
                // decoded or set is kept.
                if (_BackImage != null && _BackImage.Length > 0)
                {
                    string filename = AppDomain.CurrentDomain.BaseDirectory + "//" + _BackImage;
                    if (!File.Exists(filename) && _BackImg == null)
                    {
                        _BackImg = StringToImage(_ImgData);
 
                    }
                }
                return _BackImage;
            }
            // Setting the name replaces ImgData with the file's Base64 encoding, or with "" when
            // the file cannot be read. So when both are restored from XML, ImgData must be set
            // after BackImage for the embedded copy to survive.
            set
            {
                _BackImage = value;
                _ImgData = ImageToString(_BackImage);
            }
        }

        public string ImgData
        {
            get
            {
                return _ImgData;
            }
            set
            {
                _ImgData = value;
            }
        }

        public SerializableDictionary<string, DataItem> Items
        {
            get
            {
                return this._Items;
            }
            set
            {
                this._Items = value;
            }
        }

        public string XmlFile
        {
            set
            {
                _XmlFile = value;
            }
            get
            {
                return _XmlFile;
            }
        }

        /// <summary>
        /// Static entry point that deserializes a template from XML text, returning null when the
        /// text can't be read.
        /// </summary>
        public static Template LoadTemplateByCode(string mbcode)
        {
            return DataHelper.LoadTemplateByCode(mbcode);
        }
        /// <summary>
        /// 将图片转换为字符串
        /// </summary>
        /// <param name="imgfile">图片文件名</param>
        /// <returns>字符串数据</returns>
        private String ImageToString(string imgfile)
        {
            try
            {
                // The path is taken relative to the application's base directory. The picture is
                // re-saved in the format named by its extension and returned as Base64; any load
                // or save error gives "".
                using (Image img = Image.FromFile(AppDomain.CurrentDomain.BaseDirectory + "//" + imgfile))
                using (MemoryStream stream = new MemoryStream())
                {
                    img.Save(stream, ReImgFormat(Path.GetExtension(imgfile)));
                    return Convert.ToBase64String(stream.GetBuffer());
                }

            }
            catch (Exception)
            {
                return "";
            }
        }
        /// <summary>
        /// 字符串转换图片
        /// </summary>
        /// <param name="PicString"></param>
        /// <returns></returns>
        private Image StringToImage(String PicString)
        {
            // "" means no picture and gives null, as does text that is not Base64 or does not
            // decode to an image.
            if (PicString.Equals(""))
            {
                return null;
            }
            try
            {
                byte[] bytes = Convert.FromBase64String(PicString);
                // GDI+ reads the picture from its stream while it is drawn or saved, so the stream
                // stays open as long as the image lives.
                MemoryStream ms = new MemoryStream(bytes);
                return Image.FromStream(ms);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Extensions are matched ignoring case; .jpeg, .tif and any other extension fall back to
        /// JPEG.
        /// </summary>
        private System.Drawing.Imaging.ImageFormat ReImgFormat(string imgformat)
        {
            switch (imgformat.ToLower())
            {
                case ".jpg":
                    return System.Drawing.Imaging.ImageFormat.Jpeg;
                case ".gif":
                    return System.Drawing.Imaging.ImageFormat.Gif;
                case ".bmp":
                    return System.Drawing.Imaging.ImageFormat.Bmp;
                case ".png":
                    return System.Drawing.Imaging.ImageFormat.Png;
                default:
                    return System.Drawing.Imaging.ImageFormat.Jpeg;

            }
        }
    }
}
