/*
 * Checks through TypeDescriptor that a CustomMessage exposes Subject, Sender and Size as property
 * descriptors that read, write and reset its values. Each test builds a fresh message from
 * NewMessage, so changes made in one test never carry into another.
 */
using System.ComponentModel;
using System.Linq;
using Xunit;

namespace Ticket207760_AggregatesWithCustomTypeDescriptor.Tests {
    public class CustomMessageTests {
        static CustomMessage NewMessage() {
            return new CustomMessage("sender1@mail.example", "Cats are cool", 100);
        }

        [Fact]
        public void DescriptorsReportReadAndWriteTheFields() {
            CustomMessage message = NewMessage();
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(message);

            // The expected order is Subject, Sender, Size, which differs from the constructor's
            // argument order, so this line also fixes the order of the descriptors.
            Assert.Equal(new[] { "Subject", "Sender", "Size" }, properties.Cast<PropertyDescriptor>().Select(p => p.Name));
            Assert.Equal(new[] { typeof(string), typeof(string), typeof(int) }, properties.Cast<PropertyDescriptor>().Select(p => p.PropertyType));
            Assert.Equal("Cats are cool", properties["Subject"].GetValue(message));
            Assert.Equal("sender1@mail.example", properties["Sender"].GetValue(message));
            Assert.Equal(100, properties["Size"].GetValue(message));

            properties["Size"].SetValue(message, 900);
            properties["Subject"].SetValue(message, "Cats are NOT cool");
            Assert.Equal(900, properties["Size"].GetValue(message));
            Assert.Equal("Cats are NOT cool", properties["Subject"].GetValue(message));
        }

        [Fact]
        public void SetTurnsNullTextIntoEmptyAndTakesOnlyAnIntSize() {
            CustomMessage message = NewMessage();
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(message);

            // A null written to either text property is expected to read back as the empty string,
            // not null.
            properties["Sender"].SetValue(message, null);
            properties["Subject"].SetValue(message, null);
            Assert.Equal("", properties["Sender"].GetValue(message));
            Assert.Equal("", properties["Subject"].GetValue(message));

            // A string, a long and null are each expected to leave Size at 100, so only a boxed
            // int is taken; 200L is refused even though its value would fit.
            foreach(object value in new object[] { "200", 200L, null }) {
                properties["Size"].SetValue(message, value);
                Assert.Equal(100, properties["Size"].GetValue(message));
            }
        }

        [Fact]
        public void ResetGivesEmptyTextAndZeroSize() {
            CustomMessage message = NewMessage();
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(message);

            // Reset is expected to give empty text and zero, not to restore the constructor's
            // values.
            foreach(PropertyDescriptor property in properties)
                property.ResetValue(message);

            Assert.Equal("", properties["Sender"].GetValue(message));
            Assert.Equal("", properties["Subject"].GetValue(message));
            Assert.Equal(0, properties["Size"].GetValue(message));
        }

        [Fact]
        public void ForeignComponentReadsAsNullAndIsIgnoredOnWrite() {
            CustomMessage message = NewMessage();
            PropertyDescriptor sender = TypeDescriptor.GetProperties(message)["Sender"];

            // Reading with a component that is not a CustomMessage gives null instead of throwing,
            // and the writes and reset below must leave the real message's Sender unchanged.
            Assert.Null(sender.GetValue(null));
            Assert.Null(sender.GetValue("not a message"));
            sender.SetValue(null, "x");
            sender.SetValue("not a message", "x");
            sender.ResetValue(null);
            Assert.Equal("sender1@mail.example", sender.GetValue(message));
        }
    }
}
