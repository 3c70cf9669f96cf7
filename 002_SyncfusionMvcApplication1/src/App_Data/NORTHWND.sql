CREATE TABLE Tasks (Id INTEGER PRIMARY KEY AUTOINCREMENT, Status nvarchar(20), Summary nvarchar(200), Type nvarchar(20),
    Priority nvarchar(20), Tags nvarchar(100), Assignee nvarchar(50), Estimate real, ImgUrl nvarchar(100), RankId int);
INSERT INTO Tasks (Status, Summary, Type, Priority, Tags, Assignee, Estimate, ImgUrl, RankId) VALUES
 ('Open', 'Analyze the new requirements gathered from the customer.', 'Story', 'Low', 'Analyze,Customer', 'Nancy Davloio', 3.5, 'Images/1.png', 1),
 ('InProgress', 'Improve application performance', 'Improvement', 'Normal', 'Improvement', 'Andrew Fuller', 6, 'Images/2.png', 1),
 ('Open', 'Arrange a web meeting with the customer to get new requirements.', 'Others', 'Critical', 'Meeting', 'Janet Leverling', 5.5, 'Images/3.png', 2),
 ('InProgress', 'Fix the issues reported in the IE browser.', 'Bug', 'Release Breaker', 'IE', 'Janet Leverling', 2.5, 'Images/3.png', 2),
 ('Testing', 'Fix the issues reported by the customer.', 'Bug', 'Low', 'Customer', 'Steven walker', 3.5, 'Images/5.png', 1),
 ('Done', 'Login page validation', 'Story', 'Release Breaker', 'Login', 'Nancy Davloio', 2.5, 'Images/1.png', 1),
 ('Testing', 'Fix the issues reported in Safari browser.', 'Bug', 'Release Breaker', 'Safari', 'Nancy Davloio', 1.5, 'Images/1.png', 2),
 ('Done', 'Test the application in the IE browser.', 'Story', 'Low', 'IE', 'Margaret hamilt', 5.5, 'Images/4.png', 2);
CREATE TABLE Employees (EmployeeID INTEGER PRIMARY KEY AUTOINCREMENT, LastName nvarchar(20), FirstName nvarchar(10));
INSERT INTO Employees (LastName, FirstName) VALUES ('Davolio', 'Nancy'), ('Fuller', 'Andrew'), ('Leverling', 'Janet');
CREATE TABLE Orders (OrderID INTEGER PRIMARY KEY AUTOINCREMENT, CustomerID nvarchar(5), EmployeeID int, ShipCountry nvarchar(15), Freight real);
INSERT INTO Orders (OrderID, CustomerID, EmployeeID, ShipCountry, Freight) VALUES
 (10248, 'VINET', 3, 'France', 32.38), (10249, 'TOMSP', 1, 'Germany', 11.61), (10250, 'HANAR', 2, 'Brazil', 65.83),
 (10251, 'VICTE', 1, 'France', 41.34), (10252, 'SUPRD', 2, 'Belgium', 51.3), (10253, 'HANAR', 3, 'Brazil', 58.17);
CREATE VIEW OrdersView AS SELECT OrderID, CustomerID, ShipCountry, Freight FROM Orders;
