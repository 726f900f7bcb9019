/*
 * Describes a media attachment by id, type and URL, and derives a local file name from the id and
 * type.
 */
using Newtonsoft.Json;
using System;

namespace LanreRo.Core.Report.Contract.Dto
{
    public class MediaDto
    {
        public Guid Id { get; set; }

        public MediaType Type { get; set; }

        public string Url { get; set; }

        /// <summary>
        /// Not serialized. The extension follows Type: Image and ExternalImage give .jpg, Video
        /// gives .mp4, Audio gives .mp3, and any other type leaves a bare dot after the id. A Video
        /// item yields "&lt;id&gt;.mp4".
        /// </summary>
        [JsonIgnore]
        public string FileName
        {
            get
            {
                string ext = ".";
                if (Type == MediaType.Image || Type == MediaType.ExternalImage)
                {
                    ext += "jpg";
                }
                if (Type == MediaType.Video)
                {
                    ext += "mp4";
                }
                if (Type == MediaType.Audio)
                {
                    ext += "mp3";
                }

                return Id + ext;
            }
        }
    }
}
