CREATE TABLE Tasks (Id INTEGER PRIMARY KEY AUTOINCREMENT, Status nvarchar(20), Summary nvarchar(200), Type nvarchar(20),
    Priority nvarchar(20), Tags nvarchar(100), Assignee nvarchar(50), Estimate real, ImgUrl nvarchar(100), RankId int);
INSERT INTO Tasks (Status, Summary, Type, Priority, Tags, Assignee, Estimate, ImgUrl, RankId) VALUES
 ('Open', 'Collect the report layouts from the sales team.', 'Story', 'Low', 'Reports', 'Maria Weber', 3.5, 'Images/1.png', 1),
 ('InProgress', 'Speed up the order search', 'Improvement', 'Normal', 'Search', 'Jonas Brandt', 6, 'Images/2.png', 1),
 ('Open', 'Plan the review meeting with the warehouse.', 'Others', 'Critical', 'Meeting', 'Lena Vogt', 5.5, 'Images/3.png', 2),
 ('InProgress', 'Repair the broken date filter on the order list.', 'Bug', 'High', 'Filter', 'Lena Vogt', 2.5, 'Images/3.png', 2),
 ('Testing', 'Check the invoice totals after the tax change.', 'Bug', 'Low', 'Invoice', 'Tom Keller', 3.5, 'Images/4.png', 1),
 ('Done', 'Sign-in page checks', 'Story', 'High', 'Sign-in', 'Maria Weber', 2.5, 'Images/1.png', 1),
 ('Testing', 'Repair the export of empty orders.', 'Bug', 'High', 'Export', 'Maria Weber', 1.5, 'Images/1.png', 2),
 ('Done', 'Test the shipping labels on the new printer.', 'Story', 'Low', 'Labels', 'Jonas Brandt', 5.5, 'Images/2.png', 2);
CREATE TABLE Employees (EmployeeID INTEGER PRIMARY KEY AUTOINCREMENT, LastName nvarchar(20), FirstName nvarchar(10));
INSERT INTO Employees (LastName, FirstName) VALUES ('Weber', 'Maria'), ('Brandt', 'Jonas'), ('Vogt', 'Lena');
CREATE TABLE Orders (OrderID INTEGER PRIMARY KEY AUTOINCREMENT, ShipCountry nvarchar(15), Freight real);
INSERT INTO Orders (OrderID, ShipCountry, Freight) VALUES
 (10248, 'France', 32.38), (10249, 'Germany', 11.61), (10250, 'Brazil', 65.83),
 (10251, 'France', 41.34), (10252, 'Belgium', 51.3), (10253, 'Brazil', 58.17);
CREATE VIEW OrdersView AS SELECT OrderID, ShipCountry, Freight FROM Orders;
