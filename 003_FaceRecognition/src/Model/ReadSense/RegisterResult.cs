/*
 * Holds a registration reply; the register function reads person_id and the avatar URL.
 */
namespace FaceRecognition.Model.ReadSense
{
    class RegisterResult
    {
        public long id { get; set; }

        public string name { get; set; }

        public Avatar avatar { get; set; }

        public string person_id { get; set; }
    }
}
