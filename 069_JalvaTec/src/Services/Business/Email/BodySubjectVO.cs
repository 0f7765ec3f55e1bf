/*
 * Plain value object that pairs an integer id and a name with an email subject and body. Each
 * property reads and writes its backing field without checks, so nulls pass straight through.
 */
namespace JalvaTec.Services.Business.Email
{
    public class BodySubjectVO
    {
        private int _id;
        private string _name;
        private string _subject;
        private string _body;

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Subject
        {
            get { return _subject; }
            set { _subject = value; }
        }

        public string Body
        {
            get { return _body; }
            set { _body = value; }
        }
    }
}
