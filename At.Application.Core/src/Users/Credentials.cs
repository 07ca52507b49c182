/*
 * Stores a login session (login name, auto-login flag, login time and LoginUser) and saves or
 * restores it as XML through IXmlSerializable. WriteXml writes the top-level values and then a
 * User element holding the user fields. ReadXml ignores that nesting and matches element names
 * wherever they occur, collecting values before building a new LoginUser at the end.
 */
using At.Application.Core.UserService;
using At.Application.Model;
using At.Application.Model.Helpers;
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace At.Application.Core.Users
{
    public class Credentials : IXmlSerializable
    {
        private readonly At.Application.Model.Helpers.XmlSerializer _xmlSerializer;
        private LoginUser _user;
        public DateTime LoginTime;

        public string LoginName { get; private set; }
        public bool AutoLogin { get; private set; }

        public LoginUser UserBase
        {
            get => _user;
        }



        /// <summary>
        /// Runs the parameterless constructor first; a null userbase leaves _user null.
        /// </summary>
        public Credentials(string loginName, LoginUser userbase, bool autoLogin)
            : this()
        {
            LoginUser user = userbase as LoginUser;
            if (user != null)
            {
                _user = user;
            }
            AutoLogin = autoLogin;
            LoginName = loginName;
        }

        /// <summary>
        /// XmlSerializer needs this parameterless constructor to create the object before it calls
        /// ReadXml.
        /// </summary>
        public Credentials()
        {
            _xmlSerializer = new At.Application.Model.Helpers.XmlSerializer();
        }

        /// <summary>
        /// Despite its name, this writes a child element. It writes nothing for null, so ReadXml
        /// then keeps its default for that field, such as string.Empty.
        /// </summary>
        private void WriteAttribute(XmlWriter writer, object value, string attributeName)
        {
            if (value == null)
            {
                return;
            }
            writer.WriteElementString(attributeName, value.ToString());
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            string loginSessionId = string.Empty;
            string name = string.Empty;
            string password = string.Empty;
            string serverAddress = string.Empty;
            string userId = string.Empty;
            bool isNormalUser = false;
            int maxSessionLenght = 0;
            byte[] permissionsProfile = null;
            int bufferCount = 0;
            // Loops to the end of the reader. Each ReadElementContent call consumes the whole
            // element and moves on, so continue skips reader.Read(). Other nodes, including the
            // User wrapper, fall through to reader.Read(), which steps into them.
            while (!reader.EOF)
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        {
                            string name2 = reader.Name;
                            switch (name2)
                            {
                                case "LoginTime":
                                    // WriteValue stores the DateTime in XML schema format, which
                                    // this call parses back.
                                    LoginTime = reader.ReadElementContentAsDateTime();
                                    continue;
                                case "AutoLogin":
                                    AutoLogin = reader.ReadElementContentAsBoolean();
                                    continue;
                                case "LoginSessionId":
                                    loginSessionId = reader.ReadElementContentAsString();
                                    continue;
                                case "Name":
                                    name = reader.ReadElementContentAsString();
                                    continue;
                                case "LoginName":
                                    LoginName = reader.ReadElementContentAsString();
                                    continue;
                                case "Password":
                                    password = reader.ReadElementContentAsString();
                                    continue;
                                case "ServerAddress":
                                    serverAddress = reader.ReadElementContentAsString();
                                    continue;
                                case "IsNormalUser":
                                    // WriteAttribute writes bool.ToString(), which is "True" or
                                    // "False", and bool.TryParse reads that; text that does not
                                    // parse leaves isNormalUser false.
                                    bool.TryParse(reader.ReadElementContentAsString(), out isNormalUser);
                                    continue;
                                case "UserId":
                                    userId = reader.ReadElementContentAsString();
                                    continue;
                                case "MaxSessionLenght":
                                    maxSessionLenght = reader.ReadElementContentAsInt();
                                    continue;
                                case "PermissionsProfile":
                                    // The array is sized from PermissionsProfileBufferCount, so
                                    // that element must come first, as WriteXml writes it; if it
                                    // is missing, bufferCount stays 0 and the array is empty.
                                    permissionsProfile = new byte[bufferCount];
                                    reader.ReadElementContentAsBase64(permissionsProfile, 0, bufferCount);
                                    continue;
                                case "PermissionsProfileBufferCount":
                                    bufferCount = reader.ReadElementContentAsInt();
                                    continue;
                            }
                            break;
                        }
                }
                reader.Read();
            }
            // An empty or missing Password selects the constructor without a password; for
            // example, no Password element keeps password at string.Empty and leads to the
            // six-argument call.
            _user = ((string.IsNullOrEmpty(password))
                ? new LoginUser(name, userId, loginSessionId, serverAddress, isNormalUser, maxSessionLenght)
                : new LoginUser(name, userId, loginSessionId, serverAddress, isNormalUser, password, maxSessionLenght));
            // Without a PermissionsProfile element, the new LoginUser keeps its own value.
            if (permissionsProfile != null)
            {
                _user.PermissionsProfile = permissionsProfile;
            }
        }

        /// <summary>
        /// _user must not be null here, since its members are read directly.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("LoginTime");
            writer.WriteValue(LoginTime);
            writer.WriteEndElement();
            writer.WriteElementString("LoginName", LoginName);
            writer.WriteStartElement("AutoLogin");
            writer.WriteValue(AutoLogin);
            writer.WriteEndElement();
            writer.WriteStartElement("User");

            WriteAttribute(writer, _user.LoginSessionId, "LoginSessionId");
            WriteAttribute(writer, _user.Name, "Name");
            WriteAttribute(writer, _user.Password, "Password");
            WriteAttribute(writer, _user.ServerAddress, "ServerAddress");
            WriteAttribute(writer, _user.UserId, "UserId");
            WriteAttribute(writer, _user.IsNormalUser, "IsNormalUser");
            WriteAttribute(writer, _user.MaxSessionLenght, "MaxSessionLenght");
            if (_user.PermissionsProfile != null)
            {
                // The byte count is written before the Base64 data so that ReadXml can size its
                // buffer; a 20-byte profile writes 20, then those 20 bytes as Base64.
                writer.WriteElementString("PermissionsProfileBufferCount", _user.PermissionsProfile.Length.ToString());

                writer.WriteStartElement("PermissionsProfile");
                writer.WriteBase64(_user.PermissionsProfile, 0, _user.PermissionsProfile.Length);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
    }
}
