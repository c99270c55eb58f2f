/*
 * Holds twelve long counters named for the even numbers from zero through twenty_two. Each is
 * backed by a private field initialised to 0, so an unset counter reads as 0 rather than null.
 * FaceTotalData exposes one instance, and the ReadSense HoursData type derives from this class
 * without adding members, so both share the same property names.
 */
namespace FaceRecognition.Model
{
    /// <summary>
    /// FaceHoursData
    /// </summary>
    public class FaceHoursData
    {
        /// <summary>
        /// Property names are lower case, with an underscore in twenty_two. HttpClient's serializer
        /// settings keep these exact names as JSON keys, so renaming a property changes its
        /// serialized key.
        /// </summary>
        private long _zero = 0;
        public long zero
        {
            get
            {
                return _zero;
            }
            set
            {
                _zero = value;
            }
        }
        private long _two = 0;
        public long two
        {
            get
            {
                return _two;
            }
            set
            {
                _two = value;
            }
        }


        private long _four = 0;
        public long four
        {
            get
            {
                return _four;
            }
            set
            {
                _four = value;
            }
        }


        private long _six = 0;
        public long six
        {
            get
            {
                return _six;
            }
            set
            {
                _six = value;
            }
        }
        private long _eight = 0;
        public long eight
        {
            get
            {
                return _eight;
            }
            set
            {
                _eight = value;
            }
        }

        private long _ten = 0;
        public long ten
        {
            get
            {
                return _ten;
            }
            set
            {
                _ten = value;
            }
        }

        private long _twelve = 0;
        public long twelve
        {
            get
            {
                return _twelve;
            }
            set
            {
                _twelve = value;
            }
        }

        private long _fourteen = 0;
        public long fourteen
        {
            get
            {
                return _fourteen;
            }
            set
            {
                _fourteen = value;
            }
        }

        private long _sixteen = 0;
        public long sixteen
        {
            get
            {
                return _sixteen;
            }
            set
            {
                _sixteen = value;
            }
        }

        private long _eighteen = 0;
        public long eighteen
        {
            get
            {
                return _eighteen;
            }
            set
            {
                _eighteen = value;
            }
        }

        private long _twenty = 0;
        public long twenty
        {
            get
            {
                return _twenty;
            }
            set
            {
                _twenty = value;
            }
        }

        /// <summary>
        /// Values are only stored: this class does no totalling, range checking or validation of
        /// any counter.
        /// </summary>
        private long _twenty_two = 0;
        public long twenty_two
        {
            get
            {
                return _twenty_two;
            }
            set
            {
                _twenty_two = value;
            }
        }
    }
}
