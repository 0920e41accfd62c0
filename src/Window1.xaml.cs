/*
 * Shows a window whose grid is filled with message objects that expose Sender, Subject and Size
 * only through a custom type descriptor. Window1's constructor builds six CustomMessage instances.
 * Each CustomMessage constructor writes its fields by asking TypeDescriptor for descriptors, which
 * routes to CustomMessage.GetProperties and then to the nested descriptor's SetValue. Reads take
 * the same path through GetValue, keyed on the descriptor's name. So the name strings in
 * GetProperties, GetValue, SetValue, ResetValue and PropertyType must stay in step.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Ticket207760_AggregatesWithCustomTypeDescriptor {
    public partial class Window1 : Window {
        public Window1() {
            // InitializeComponent must run first so that RadGridView1 exists before ItemsSource is
            // set on it.
            this.InitializeComponent();
            // Three senders each appear twice, with different subjects and sizes; the array is
            // handed over as is and raises no change notifications.
            this.RadGridView1.ItemsSource = new CustomMessage[] {
                new CustomMessage("sender1@mail.example", "Cats are cool", 100),
                    new CustomMessage("sender2@mail.example", "Mice are cool", 1000),
                    new CustomMessage("sender3@mail.example", "Dogs are cool", 10000),
                    new CustomMessage("sender1@mail.example", "Cats are NOT cool", 900),
                    new CustomMessage("sender2@mail.example", "Mice are NOT cool", 9000),
                    new CustomMessage("sender3@mail.example", "Dogs are NOT cool", 90000),
            };
        }
    }

    public partial class App : Application { }

    /// <summary>
    /// Has no CLR properties for its fields; TypeDescriptor and the grid see Sender, Subject and
    /// Size only through GetProperties below, so new columns must be added there and in
    /// MessageFieldPropertyDescriptor's switches.
    /// </summary>
    public class CustomMessage : ICustomTypeDescriptor {
        /// <summary>
        /// Fields are set through descriptors rather than directly, so construction goes down the
        /// same SetValue path the grid uses; size arrives as a boxed int and so passes the type
        /// check there.
        /// </summary>
        public CustomMessage(string sender, string subject, int size) {
            TypeDescriptor.GetProperties(this)["Sender"].SetValue(this, sender);
            TypeDescriptor.GetProperties(this)["Subject"].SetValue(this, subject);
            TypeDescriptor.GetProperties(this)["Size"].SetValue(this, size);
        }

        #region ICustomTypeDescriptor Members

        /// <summary>
        /// This member and the others up to GetProperties defer to TypeDescriptor's default
        /// reflection with noCustomTypeDesc true, which keeps those calls from recursing back into
        /// this class.
        /// </summary>
        public AttributeCollection GetAttributes() {
            return TypeDescriptor.GetAttributes(this, true);
        }

        public string GetClassName() {
            return TypeDescriptor.GetClassName(this, true);
        }

        public string GetComponentName() {
            return TypeDescriptor.GetComponentName(this, true);
        }

        public TypeConverter GetConverter() {
            return TypeDescriptor.GetConverter(this, true);
        }

        public EventDescriptor GetDefaultEvent() {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        public PropertyDescriptor GetDefaultProperty() {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        public object GetEditor(Type editorBaseType) {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public EventDescriptorCollection GetEvents() {
            return TypeDescriptor.GetEvents(this, true);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes) {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        /// <summary>
        /// Built on first request and cached per instance, so every later call returns the same
        /// collection and the same three descriptors, listed in the order Subject, Sender, Size.
        /// </summary>
        private PropertyDescriptorCollection properties;
        public PropertyDescriptorCollection GetProperties() {
            if(this.properties == null) {
                this.properties = new PropertyDescriptorCollection(null);
                this.properties.Add(new MessageFieldPropertyDescriptor("Subject"));
                this.properties.Add(new MessageFieldPropertyDescriptor("Sender"));
                this.properties.Add(new MessageFieldPropertyDescriptor("Size"));
            }
            return this.properties;
        }

        /// <summary>
        /// The attribute filter is ignored; all three descriptors are returned whatever is asked
        /// for.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes) {
            return this.GetProperties();
        }

        /// <summary>
        /// Values live on the message itself, so the descriptors are always handed this object as
        /// their component.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd) {
            return this;
        }

        private string sender;
        private string subject;
        private int size;
        class MessageFieldPropertyDescriptor : PropertyDescriptor {
            /// <summary>
            /// Marked browsable so the properties are listed; the name is kept to pick the branch
            /// in each switch.
            /// </summary>
            public MessageFieldPropertyDescriptor(string name) : base(name, new Attribute[] { new BrowsableAttribute(true) }) { this.name = name; }
            private string name;

            #region PropertyDescriptor Members
            public override bool CanResetValue(object component) {
                return true;
            }

            /// <summary>
            /// Returns null for a component that is not a CustomMessage or for an unknown name;
            /// Size comes back as a boxed int.
            /// </summary>
            public override object GetValue(object component) {
                CustomMessage message = component as CustomMessage;
                if(message == null)
                    return null;

                switch(this.name) {
                    case "Sender": return message.sender;
                    case "Subject": return message.subject;
                    case "Size": return message.size;
                    default: return null;
                }
            }

            public override void SetValue(object component, object value) {
                CustomMessage message = component as CustomMessage;
                if(message == null)
                    return;

                switch(this.name) {
                    // string.Concat turns null into an empty string and any other object into its
                    // ToString text.
                    case "Sender": { message.sender = string.Concat(value); break; }
                    case "Subject": { message.subject = string.Concat(value); break; }
                    case "Size": {
                            // Only a boxed int is stored; a long or the string "5" leaves size
                            // unchanged without error.
                            if(value is int)
                                message.size = (int)value;
                            break;
                        }
                    default: break;
                }
            }

            /// <summary>
            /// Resets go through SetValue, so Sender and Subject become empty and Size becomes 0,
            /// which is a boxed int and so passes the check there.
            /// </summary>
            public override void ResetValue(object component) {
                CustomMessage message = component as CustomMessage;
                if(message == null)
                    return;

                switch(this.name) {
                    case "Sender": this.SetValue(component, string.Empty); break;
                    case "Subject": this.SetValue(component, string.Empty); break;
                    case "Size": this.SetValue(component, 0); break;
                    default: break;
                }
            }

            public override bool ShouldSerializeValue(object component) {
                return true;
            }

            public override Type ComponentType {
                get { return typeof(CustomMessage); }
            }

            public override bool IsReadOnly {
                get { return false; }
            }

            /// <summary>
            /// Must match the types GetValue returns and SetValue accepts; unknown names report
            /// object.
            /// </summary>
            public override Type PropertyType {
                get {
                    switch(this.name) {
                        case "Sender": return typeof(string);
                        case "Subject": return typeof(string);
                        case "Size": return typeof(int);
                        default: return typeof(object);
                    }
                }
            }
            #endregion
        }
        #endregion
    }
}
